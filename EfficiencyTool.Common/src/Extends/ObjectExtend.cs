using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using EfficiencyTool.Common.Utils;
using Newtonsoft.Json.Linq;

namespace EfficiencyTool.Common.Extends
{
    /// <summary>
    /// Lenient conversions of stored values: a value that can't be read gives the default.
    /// </summary>
    public static class ObjectExtend
    {
        public static int TryInt(this object value, int defaultValue = 0)
        {
            // Goes through double, so "3.9" and 3.9 both give 3; the fraction is cut, not rounded.
            // NaN marks a failed read.
            var d = value.TryDouble(double.NaN);
            return double.IsNaN(d) ? defaultValue : (int)d;
        }

        public static long TryLong(this object value, long defaultValue = 0)
        {
            // Text that is a whole long is parsed directly first, so values beyond double's 53-bit
            // precision keep every digit.
            if (value is long l) return l;
            if (long.TryParse(value?.ToString(), NumberStyles.Any, CultureInfo.InvariantCulture, out l)) return l;
            var d = value.TryDouble(double.NaN);
            return double.IsNaN(d) ? defaultValue : (long)d;
        }

        public static double TryDouble(this object value, double defaultValue = 0)
        {
            switch (value)
            {
                case null:
                    return defaultValue;
                case double d:
                    return d;
                case bool b:
                    return b ? 1 : 0;
                // Strings are left out here so that they take the text path below.
                case IConvertible c when !(value is string):
                    try
                    {
                        return c.ToDouble(CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        return defaultValue;
                    }
            }
            var s = value.ToString().Trim();
            // The invariant culture is tried first; with NumberStyles.Any, "1,5" reads as 15. Only
            // text it rejects reaches the current culture.
            if (double.TryParse(s, NumberStyles.Any, CultureInfo.InvariantCulture, out var r)) return r;
            return double.TryParse(s, out r) ? r : defaultValue;
        }

        public static bool TryBool(this object value, bool defaultValue = false)
        {
            switch (value)
            {
                case null:
                    return defaultValue;
                case bool b:
                    return b;
            }
            var s = value.ToString().Trim();
            if (bool.TryParse(s, out var r)) return r;
            // Besides True and False, 1/0 and Yes/No are accepted; anything else, such as "2",
            // gives the default.
            if (s == "1" || s.Equals("Yes", StringComparison.OrdinalIgnoreCase)) return true;
            if (s == "0" || s.Equals("No", StringComparison.OrdinalIgnoreCase)) return false;
            return defaultValue;
        }

        /// <summary>
        /// A date, a date text, or a timestamp in seconds; DateTime.MinValue when none of these.
        /// </summary>
        public static DateTime TryDateTime(this object value)
        {
            switch (value)
            {
                case null:
                    return DateTime.MinValue;
                case DateTime dt:
                    return dt;
                // Whole numbers are taken as seconds and converted by the ToDateTime extension.
                case long l:
                    return l.ToDateTime();
                case int i:
                    return ((long)i).ToDateTime();
            }
            var s = value.ToString();
            // Date text is tried first; only text that is not a date is read as seconds.
            if (DateTime.TryParse(s, out var r)) return r;
            if (long.TryParse(s, out var seconds)) return seconds.ToDateTime();
            return DateTime.MinValue;
        }

        /// <summary>
        /// A list of texts from a list, a JSON array or lines; an empty list for null.
        /// </summary>
        public static List<string> TryList(this object value)
        {
            switch (value)
            {
                case null:
                    return new List<string>();
                // The same list is returned, not a copy.
                case List<string> list:
                    return list;
                case string s:
                    // Text that looks like a JSON array but fails to parse falls back to lines.
                    if (s.TrimStart().StartsWith("["))
                    {
                        try
                        {
                            return JsonUtil.JsonToObject<List<string>>(s);
                        }
                        catch
                        {
                        }
                    }
                    return s.ToRows();
                // This is checked after string, since a string is itself an IEnumerable of chars.
                // Null items stay null.
                case System.Collections.IEnumerable e:
                    return e.Cast<object>().Select(x => x?.ToString()).ToList();
            }
            return new List<string> { value.ToString() };
        }

        /// <summary>
        /// A dictionary from a dictionary, a JSON object or a JSON text; null when none of these.
        /// </summary>
        public static Dictionary<TKey, TValue> TryDictionary<TKey, TValue>(this object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case Dictionary<TKey, TValue> d:
                    return d;
                case JObject o:
                    // The conversion here is not wrapped in the try below.
                    return o.ToObject<Dictionary<TKey, TValue>>();
            }
            try
            {
                // Any other value is read as JSON text; a failed read gives null.
                return JsonUtil.JsonToObject<Dictionary<TKey, TValue>>(value.ToString());
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The member of T named by the value (any case); default(T) when there is none.
        /// </summary>
        public static T ToEnum<T>(this object value) where T : struct
        {
            if (value is T t) return t;
            // Numeric text also parses, so "3" gives the value 3 even when no member has it.
            return Enum.TryParse(value?.ToString()?.Trim(), true, out T r) ? r : default;
        }

        /// <summary>
        /// The value's text; null stays null.
        /// </summary>
        public static string ToStr(this object value)
        {
            return value?.ToString();
        }
    }
}
