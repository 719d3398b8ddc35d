/*
 * Stores Config key/value rows in the shared SQLite database and namespaces each key by the
 * current user as "user_key". FirstStartTime, FirstUseTime and EveryDayStartTime are stored as
 * "_key" so they are shared across users, and GetNotLoginConfigs reads rows with that empty
 * prefix. Reads strip the prefix before returning. Update and InsertOrReplace add it through
 * CheckUserName, which rewrites the caller's item.Key in place. SetUserName and GetUserName keep
 * the user name under the bare key UserName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Variables;

namespace EfficiencyTool.Common.Helpers
{
    public class ConfigSqliteHelper
    {

        protected readonly string TableName = "Config";

        public ConfigSqliteHelper()
        {
            Db = SqLiteHelperBase.GetCommon();
        }

        protected SqLiteHelperBase Db { get; }

        public void CreateTable()
        {
            Db.CreateTable<Config>();
        }

        public List<Config> GetNotLoginConfigs()
        {
            var sql = "select * from " + TableName;
            // Keeps keys whose text before the first '_' is empty, meaning keys that start with
            // '_' and also an empty key.
            List<Config> list = Db.Query<Config>(sql).Where(x => x.Key.Split('_').First() == "").ToList();
            list.ForEach(x => x.Key = string.Join("_", x.Key.Split('_').SubList(1)));

            return list;
        }

        public List<Config> ReadFullTable()
        {
            var sql = "select * from " + TableName;


            // Keeps rows led by the whole user name and '_', so a user name containing '_' also
            // matches.
            var prefix = GlobalVariable.UserName + "_";
            // A null user name makes the prefix "_", but the null check rejects every row, so the
            // list comes back empty.
            List<Config> list = Db.Query<Config>(sql).Where(x => GlobalVariable.UserName != null && x.Key.StartsWith(prefix, StringComparison.Ordinal)).ToList();

            // For user "alice", the key "alice_Theme" is returned as "Theme".
            list.ForEach(x => x.Key = x.Key.Substring(prefix.Length));

            return list;
        }

        public Config GetConfigByKey(string key)
        {
            string sql;
            string dbKey;

            // The three shared keys are looked up as "_" + key and every other key as user + "_" +
            // key. Both branches use the same SQL.
            if (key == ConfigKey.FirstStartTime.ToString() || key == ConfigKey.FirstUseTime.ToString() || key == ConfigKey.EveryDayStartTime.ToString())
            {
                sql = "select * from " + TableName + " where Key=?";
                dbKey = "_" + key;
            }
            else
            {
                sql = "select * from " + TableName + " where Key=?";
                dbKey = GlobalVariable.UserName + "_" + key;
            }

            var res = Db.FindWithQuery<Config>(sql, dbKey);

            if (res == null)
            {
                return res;
            }
            // The caller's unprefixed key is put back, and Update or InsertOrReplace add the
            // prefix again through CheckUserName.
            res.Key = key;
            return res;
        }
        public Config GetConfigByKey(ConfigKey key)
        {
            return GetConfigByKey(key.ToString());
        }

        public int Update(Config item)
        {
            CheckUserName(item);
            return Db.Update(item);
        }

        public int InsertOrReplace(Config item)
        {
            CheckUserName(item);
            return Db.InsertOrReplace(item);
        }
        private void CheckUserName(Config item)
        {
            // These checks use Contains, not equality, so any key containing one of the three
            // names, such as "alice_FirstUseTime", becomes the shared "_FirstUseTime".
            if (item.Key.Contains(ConfigKey.FirstStartTime.ToString()))
            {
                item.Key = $"_{ConfigKey.FirstStartTime}";
            }
            else if (item.Key.Contains(ConfigKey.FirstUseTime.ToString()))
            {
                item.Key = $"_{ConfigKey.FirstUseTime}";
            }
            else if (item.Key.Contains(ConfigKey.EveryDayStartTime.ToString()))
            {
                item.Key = $"_{ConfigKey.EveryDayStartTime}";
            }
            else if (item.Key.Contains("_"))
            {
                // With user "alice", "a_b" becomes "alice_a_b" and "alice_x" stays as it is. With
                // a null user name the prefix is just "_", so "a_b" becomes "_a_b".
                if (GlobalVariable.UserName == null || !item.Key.StartsWith(GlobalVariable.UserName + "_", StringComparison.Ordinal))
                {
                    item.Key = GlobalVariable.UserName + "_" + item.Key;
                }
            }
            else
            {
                item.Key = GlobalVariable.UserName + "_" + item.Key;
            }
        }


        public int SetUserName(string userName)
        {
            // The global is set first so that later key prefixing uses the new name, even if the
            // write below fails.
            GlobalVariable.UserName = userName;

            // Written directly, bypassing CheckUserName, so this row keeps the bare key UserName.
            var cfg = new Config() { Key = ConfigKey.UserName.ToString(), Value = userName };
            return Db.InsertOrReplace(cfg);
        }

        public string GetUserName()
        {
            // The enum name is placed into the SQL as a literal, with no parameter.
            var sql = $"select * from {TableName} where Key='{ConfigKey.UserName}'";

            var cfg = Db.FindWithQuery<Config>(sql);

            return cfg?.Value;
        }
    }
}
