using System.Collections.Generic;
using System.Linq;

namespace EfficiencyTool.Common.Extends
{
    public static class ListExtend
    {
        /// <summary>
        /// The items from index start to the end.
        /// </summary>
        public static List<T> SubList<T>(this IEnumerable<T> source, int start)
        {
            return source.Skip(start).ToList();
        }
    }
}
