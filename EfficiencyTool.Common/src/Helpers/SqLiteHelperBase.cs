/*
 * A sqlite-net connection that makes sure its database file exists under AppFilePath/db/<name>.db
 * before it opens. GetCommon creates one shared "Common" connection the first time it is called,
 * and every table helper constructed afterwards reuses that same connection.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EfficiencyTool.Common.Models.Constants;
using Microsoft.Experimental.IO;
using SQLite;

namespace EfficiencyTool.Common.Helpers
{
    public class SqLiteHelperBase : SQLiteConnection
    {
        public SqLiteHelperBase(string dbPath = "Common") : base(CreateFile(Path.Combine(GlobalConstant.AppFilePath, "db", dbPath + ".db")), true)
        {
        }

        private static SqLiteHelperBase Common { get; set; }

        public static SqLiteHelperBase GetCommon()
        {
            // Created on the first call and returned as-is after that.
            return Common ?? (Common = new SqLiteHelperBase("Common"));
        }

        public static string CreateFile(string dbPath)
        {
            try
            {
                var path = Path.GetDirectoryName(dbPath);
                // The directory is created before the file, and an existing file is returned
                // untouched so its data is kept.
                if (!LongPathDirectory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                if (LongPathFile.Exists(dbPath))
                {
                    return dbPath;
                }
                // A new, empty database file is created through System.Data.SQLite.
                System.Data.SQLite.SQLiteConnection.CreateFile(dbPath);
                return dbPath;
            }
            catch (Exception e)
            {
                // Any failure is rethrown as a plain Exception holding the path and only the
                // message of the original error.
                throw new Exception($"新建数据库文件" + dbPath + $"失败：{e.Message}");
            }
        }
    }
}
