using System.Collections.Generic;

namespace EfficiencyTool.Common.Extends
{
    public static class DictionaryExtend
    {
        /// <summary>
        /// Adds the key, or replaces its value when overwrite is set; an existing key is otherwise
        /// kept.
        /// </summary>
        public static void SetValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value, bool overwrite = true)
        {
            if (!dictionary.ContainsKey(key))
            {
                dictionary.Add(key, value);
            }
            else if (overwrite)
            {
                dictionary[key] = value;
            }
        }

        /// <summary>
        /// Values become keys (as text) and keys values; of equal values the last key wins.
        /// </summary>
        public static Dictionary<string, object> FlipKeyValue<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
        {
            var result = new Dictionary<string, object>();
            foreach (var item in dictionary)
            {
                result[item.Value?.ToString() ?? ""] = item.Key;
            }
            return result;
        }
    }
}
