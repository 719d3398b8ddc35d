/*
 * Counts how often each action name is used in the UsedActionRecord table, with lookups filtered
 * by the current user name. AddRecord finds the record for an action and either inserts a new one
 * with a count of 1 or adds one to the count and stamps UpdateTime. Any exception in that process
 * is logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Common.Helpers
{
    public class UsedActionRecordSqLiteHelper
    {
        protected readonly string TableName = "UsedActionRecord";

        public UsedActionRecordSqLiteHelper()
        {
            Db = SqLiteHelperBase.GetCommon();
        }

        protected SqLiteHelperBase Db { get; }

        public void CreateTable()
        {
            Db.CreateTable<UsedActionRecord>();
        }

        public List<UsedActionRecord> ReadFullTable()
        {
            var sql = "select * from " + TableName + " where UserName=?";
            return Db.Query<UsedActionRecord>(sql, GlobalVariable.UserName);
        }

        public void AddRecord(string actionName)
        {
            try
            {
                var record = GetRecordByActionName(actionName);
                if (record == null)
                {
                    // A new record gets a fresh GUID string as Id, and its CreateTime and
                    // UpdateTime hold the same instant.
                    record = new UsedActionRecord();
                    record.Id = Guid.NewGuid().ToString();
                    record.ActionName = actionName;
                    record.Count = 1;
                    record.CreateTime = DateTime.Now;
                    record.UpdateTime = record.CreateTime;
                    Db.Insert(record);
                }
                else
                {
                    // A record at count 4 is saved as 5.
                    record.Count = record.Count + 1;
                    record.UpdateTime = DateTime.Now;
                    Db.Update(record);
                }
            }
            catch (Exception e)
            {
                // Callers are not told of a failed lookup, insert or update; it only appears in
                // the log.
                LogUtil.Logger.Error(e.Message, e);
            }
        }

        public UsedActionRecord GetRecordByActionName(string actionName)
        {
            var sql = "select * from " + TableName + " where ActionName=? and UserName=?";
            return Db.FindWithQuery<UsedActionRecord>(sql, actionName, GlobalVariable.UserName);
        }
    }
}
