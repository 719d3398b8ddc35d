/*
 * Keeps ActionInfo rows from the shared SQLite connection in a static ConcurrentDictionary keyed
 * by Id and answers most reads from it. The cache is filled by GetCache when it is empty, by
 * RefreshCache, and one row at a time by GetActionById on a miss. Insert and Update change it
 * after a successful write. Changes made only in the cache, through isOnlyUpdateCache or
 * UpdateStateAccessInfo, reach the database only when UpdateCacheToSQLite is called for that id.
 * GetActionsByProcessName queries the table directly and does not touch the cache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using SQLite;

namespace EfficiencyTool.Common.Helpers
{
    public class ActionInfoSqliteHelper
    {

        protected readonly string TableName = "ActionInfo";

        /// <summary>
        /// Static, so every helper instance shares these entries, just as all of them share the
        /// connection from GetCommon.
        /// </summary>
        public static ConcurrentDictionary<string, ActionInfo> ActionIds { get; set; } =
            new ConcurrentDictionary<string, ActionInfo>();


        public ActionInfoSqliteHelper()
        {
            Db = SqLiteHelperBase.GetCommon();
        }

        protected SqLiteHelperBase Db { get; }



        public List<ActionInfo> GetCache()
        {
            // The table is loaded only when the cache is completely empty. Once any entry is
            // present, including a single one added by GetActionById, the cached entries are
            // returned as they are.
            if (0.Equals(ActionIds.Count))
            {
                var sql = "select * from " + TableName;
                foreach (var action in Db.Query<ActionInfo>(sql))
                {
                    // TryAdd keeps the first row when two rows share an Id.
                    ActionIds.TryAdd(action.Id, action);
                }
            }

            return ActionIds.Select(x => x.Value).ToList();
        }

        public void RefreshCache()
        {
            // Clearing drops cache-only changes that were never written with UpdateCacheToSQLite
            // before the table is reloaded.
            ActionIds.Clear();
            var sql = "select * from " + TableName;

            foreach (var action in Db.Query<ActionInfo>(sql))
            {
                ActionIds.TryAdd(action.Id, action);
            }
        }

        public void UpdateCacheToSQLite(string id)
        {
            // Null, empty or uncached ids write nothing, and a cached entry is written with
            // InsertOrReplace, so a missing row is created.
            if (string.IsNullOrEmpty(id) || !ActionIds.ContainsKey(id))
            {
                return;
            }
            Db.InsertOrReplace(ActionIds[id]);
        }

        private void UpdateCache(ActionInfo item)
        {
            // The item replaces any cached entry with the same Id or is added as a new one.
            if (ActionIds.ContainsKey(item.Id))
            {
                ActionIds[item.Id] = item;
                return;
            }
            ActionIds.TryAdd(item.Id, item);
        }

        public void CreateTable()
        {
            Db.CreateTable<ActionInfo>();
        }


        /// <summary>
        /// Returns the cached actions of every user, while ReadFullTable keeps only those whose
        /// UserName equals the current user.
        /// </summary>
        public List<ActionInfo> ReadFullTableNotUserName()
        {
            return GetCache();
        }

        public List<ActionInfo> ReadFullTable()
        {
            return GetCache().Where(x => x.UserName == GlobalVariable.UserName).ToList();
        }

        /// <summary>
        /// 根据Id获取ActionInfo中的StateAccessInfo扩展属性
        /// </summary>
        /// <param name="id"></param>
        /// <returns>StateAccessInfo</returns>
        public StateAccessInfo GetStateAccessInfo(string id)
        {
            var action = GetActionById(id);
            if (action == null)
            {
                return null;
            }
            StateAccessInfo stateAccess = null;
            // ExtendedFields holds a JSON dictionary from ExtendedFieldType to a JSON string, and
            // the StateAccess entry is itself JSON for StateAccessInfo. The method returns null
            // when the action, the field or that entry is missing.
            if (!string.IsNullOrEmpty(action.ExtendedFields))
            {
                var extendedFiledes = JsonUtil.JsonToObject<Dictionary<ExtendedFieldType, string>>(action.ExtendedFields);
                if (extendedFiledes.ContainsKey(ExtendedFieldType.StateAccess))
                {
                    stateAccess = JsonUtil.JsonToObject<StateAccessInfo>(extendedFiledes[ExtendedFieldType.StateAccess]);
                }
            }
            return stateAccess;
        }

        /// <summary>
        /// 更新ActionInfo中的StateAccessInfo扩展属性
        /// </summary>
        /// <param name="id"></param>
        /// <param name="stateAccess"></param>
        public void UpdateStateAccessInfo(string id, StateAccessInfo stateAccess)
        {
            var action = GetActionById(id);
            if (action == null)
            {
                return;
            }
            // GetActionById returns the cached instance, so this edit changes only the cache until
            // UpdateCacheToSQLite(id) writes it.
            var extendedFiledes = string.IsNullOrEmpty(action.ExtendedFields) ? new Dictionary<ExtendedFieldType, string>() : JsonUtil.JsonToObject<Dictionary<ExtendedFieldType, string>>(action.ExtendedFields);

            if (extendedFiledes.ContainsKey(ExtendedFieldType.StateAccess))
            {
                extendedFiledes[ExtendedFieldType.StateAccess] = JsonUtil.ObjectToJson(stateAccess);
            }
            else
            {
                extendedFiledes.Add(ExtendedFieldType.StateAccess, JsonUtil.ObjectToJson(stateAccess));
            }
            action.ExtendedFields = JsonUtil.ObjectToJson(extendedFiledes);
        }

        public ActionInfo GetActionById(string id)
        {
            // A null id throws ArgumentNullException from ContainsKey.
            if (ActionIds.ContainsKey(id))
            {
                return ActionIds[id];
            }
            var sql = "select * from " + TableName + " where Id=?";

            var action = Db.FindWithQuery<ActionInfo>(sql, id);
            // A missing row returns null and is not cached, so the next call queries the table
            // again.
            if (action != null)
            {
                ActionIds.TryAdd(id, action);
            }

            return action;
        }

        public List<ActionInfo> GetActionsByProcessName(string processName)
        {
            var sql = "select * from " + TableName + " where ProcessName=? and UserName=?";

            // Because this reads the table directly, cache-only changes are not visible here, and
            // results are ordered by Index.
            return Db.Query<ActionInfo>(sql, processName, GlobalVariable.UserName).OrderBy(x => x.Index).ToList();
        }

        /// <summary>
        /// 获取没有登陆时使用的Action(UserName为空的Action)
        /// </summary>
        /// <param name="processName"></param>
        /// <returns></returns>
        public List<ActionInfo> GetNotLoginActionsByProcessName(string processName)
        {
            // Actions for users who are not logged in are those whose UserName is null or empty,
            // read from the cache and ordered by Index.
            return GetCache().Where(x => x.ProcessName == processName && string.IsNullOrEmpty(x.UserName)).OrderBy(x => x.Index).ToList();
        }

        public int Insert(ActionInfo item, bool isOnlyUpdateCache = false)
        {
            // Only the cache is changed, and 1 is reported as if one row had been written.
            if (isOnlyUpdateCache)
            {
                UpdateCache(item);
                return 1;
            }
            var res = Db.Insert(item);
            // The cache is changed only when SQLite reports at least one affected row.
            if (res > 0)
            {
                UpdateCache(item);
            }

            return res;
        }

        public int Update(ActionInfo item, bool isOnlyUpdateCache = false)
        {
            if (isOnlyUpdateCache)
            {
                UpdateCache(item);
                return 1;
            }
            var res = Db.Update(item);
            if (res > 0)
            {
                UpdateCache(item);
            }
            return res;
        }

        public void DeleteActions(List<ActionInfo> infos)
        {
            foreach (var info in infos)
            {
                // Each action is deleted on its own, so an exception partway through leaves the
                // earlier deletions done.
                Db.Delete(info);
                // Drops the deleted row from the cache so it matches what remains.
                ActionIds.TryRemove(info.Id, out _);
            }
        }
    }
}
