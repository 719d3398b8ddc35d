using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DBs;

namespace EfficiencyTool.Common.Utils
{
    /// <summary>
    /// The trial limit: a timestamp kept in the config table.
    /// </summary>
    public static class LimitUtil
    {
        public static void UpdateLimitedInfo(long timestamp)
        {
            new ConfigSqliteHelper().InsertOrReplace(new Config { Key = ConfigKey.LimitValue.ToString(), Value = timestamp.ToString() });
        }

        /// <summary>
        /// The stored limit; 0 when none is stored.
        /// </summary>
        public static long GetLimitedInfo()
        {
            var value = new ConfigSqliteHelper().GetConfigByKey(ConfigKey.LimitValue)?.Value;
            return long.TryParse(value, out var timestamp) ? timestamp : 0;
        }
    }
}
