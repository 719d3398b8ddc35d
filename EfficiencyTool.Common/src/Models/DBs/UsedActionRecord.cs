using System;
using EfficiencyTool.Common.Models.Variables;
using SQLite;

namespace EfficiencyTool.Common.Models.DBs
{
    public class UsedActionRecord
    {
        [PrimaryKey]
        public string Id { get; set; }

        public string ActionName { get; set; }

        public int Count { get; set; }

        public string UserName { get; set; } = GlobalVariable.UserName;

        public DateTime CreateTime { get; set; }

        public DateTime UpdateTime { get; set; }
    }
}
