using System.Collections.Concurrent;
using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.Common.Models.Variables
{
    public class GlobalVariable
    {
        /// <summary>
        /// Empty while nobody is logged in; rows and config keys of that state carry no user name.
        /// </summary>
        public static string UserName { get; set; } = string.Empty;

        public static UserType UserType { get; set; }

        /// <summary>
        /// True when another instance already runs; nothing is reported then.
        /// </summary>
        public static bool MutexResult { get; set; }

        /// <summary>
        /// Icon bytes by path or URL.
        /// </summary>
        public static ConcurrentDictionary<string, byte[]> Icons { get; } = new ConcurrentDictionary<string, byte[]>();
    }
}
