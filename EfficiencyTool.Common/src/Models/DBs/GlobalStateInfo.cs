using SQLite;

namespace EfficiencyTool.Common.Models.DBs
{
    public class GlobalStateInfo
    {
        [PrimaryKey]
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
