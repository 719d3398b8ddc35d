using SQLite;

namespace EfficiencyTool.Common.Models.DBs
{
    public class Config
    {
        [PrimaryKey]
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
