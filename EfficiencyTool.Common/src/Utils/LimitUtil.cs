using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DBs;

namespace EfficiencyTool.Common.Utils
{
    /// <summary>
    /// The trial limit: a timestamp kept in the config table under the bare key, like the UserName
    /// row, so it is no user's setting and a fresh install's settings stay empty.
    /// </summary>
    public static class LimitUtil
    {
        public static void UpdateLimitedInfo(long timestamp)
        {
            SqLiteHelperBase.GetCommon().InsertOrReplace(new Config { Key = ConfigKey.LimitValue.ToString(), Value = timestamp.ToString() });
        }

        /// <summary>
        /// The stored limit; 0 when none is stored.
        /// </summary>
        public static long GetLimitedInfo()
        {
            var value = SqLiteHelperBase.GetCommon().FindWithQuery<Config>("select * from Config where Key=?", ConfigKey.LimitValue.ToString())?.Value;
            return long.TryParse(value, out var timestamp) ? timestamp : 0;
        }
    }
}
