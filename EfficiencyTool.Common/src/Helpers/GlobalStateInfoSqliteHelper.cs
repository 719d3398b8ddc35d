/*
 * Stores GlobalStateInfo rows in the shared SQLite database under keys prefixed with the current
 * user name and '_'. ReadFullTable and GetGlobalStateByKey look up prefixed keys and hand back the
 * bare key. Update and InsertOrReplace add the prefix through CheckUserName, which rewrites the
 * caller's item.Key in place, so a bare key from a read can be written back directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Variables;

namespace EfficiencyTool.Common.Helpers
{
    public class GlobalStateInfoSqliteHelper
    {

        protected readonly string TableName = "GlobalStateInfo";

        public GlobalStateInfoSqliteHelper()
        {
            Db = SqLiteHelperBase.GetCommon();
        }

        protected SqLiteHelperBase Db { get; }

        public void CreateTable()
        {
            Db.CreateTable<GlobalStateInfo>();
        }

        /// <summary>
        ///  在登录状态下，读取全局的GlobalStateInfo
        /// </summary>
        /// <returns></returns>
        public List<GlobalStateInfo> ReadFullTable()
        {
            var sql = "select * from " + TableName;
            var prefix = GlobalVariable.UserName + "_";
            // When the user name is null, no row passes the filter and the list is empty.
            List<GlobalStateInfo> list = Db.Query<GlobalStateInfo>(sql).Where(x => GlobalVariable.UserName != null && x.Key.StartsWith(prefix, StringComparison.Ordinal)).ToList();

            // For user "alice", the key "alice_Mode" is returned as "Mode".
            list.ForEach(x => x.Key = x.Key.Substring(prefix.Length));

            return list;
        }

        /// <summary>
        /// 根据key获取GlobalStateInfo
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public GlobalStateInfo GetGlobalStateByKey(string key)
        {
            var sql = "select * from " + TableName + " where Key=?";
            // A null user name makes the searched key "_" + key.
            var res = Db.FindWithQuery<GlobalStateInfo>(sql, GlobalVariable.UserName + "_" + key);

            if (res == null)
            {
                return res;
            }
            // The returned object carries the bare key, not the stored one.
            res.Key = key;
            return res;
        }

        public int Update(GlobalStateInfo item)
        {
            CheckUserName(item);
            return Db.Update(item);
        }

        public int InsertOrReplace(GlobalStateInfo item)
        {
            CheckUserName(item);
            return Db.InsertOrReplace(item);
        }
        private void CheckUserName(GlobalStateInfo item)
        {
            // Adds the prefix unless the key already starts with the current user name and '_',
            // e.g. a bare "a_b" becomes "alice_a_b".
            if (item.Key.Contains("_"))
            {
                if (GlobalVariable.UserName == null || !item.Key.StartsWith(GlobalVariable.UserName + "_", StringComparison.Ordinal))
                {
                    item.Key = GlobalVariable.UserName + "_" + item.Key;
                }
            }
            else
            {
                // A key without '_' is always prefixed, so "x" becomes "alice_x", or "_x" when the
                // user name is null.
                item.Key = GlobalVariable.UserName + "_" + item.Key;
            }
        }
    }
}
