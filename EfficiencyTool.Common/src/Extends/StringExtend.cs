using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Common.Extends
{
    public static class StringExtend
    {
        /// <summary>
        /// The lines of a text, split at \r\n, \n or \r.
        /// </summary>
        public static List<string> ToRows(this string text)
        {
            if (text == null) return new List<string>();
            // \r\n is listed first so that it splits once. Empty lines are kept, e.g. "a\r\n\r\nb"
            // gives "a", "", "b".
            return text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None).ToList();
        }

        /// <summary>
        /// The encoding by name or code page (UTF-8, GBK, Unicode, 936 ...); UTF-8 when unknown.
        /// </summary>
        public static Encoding ToEncoding(this string name)
        {
            if (string.IsNullOrWhiteSpace(name)) return Encoding.UTF8;
            name = name.Trim();
            try
            {
                // A number is taken as a code page, e.g. 936.
                if (int.TryParse(name, out var codePage)) return Encoding.GetEncoding(codePage);
                // Dashes and underscores are dropped, so "utf-8", "UTF_8" and "utf8" all match.
                switch (name.ToUpperInvariant().Replace("-", "").Replace("_", ""))
                {
                    case "UTF8":
                        // Writes no byte order mark, unlike Encoding.UTF8, which is returned for
                        // empty or unknown names. UTF8BOM writes one.
                        return new UTF8Encoding(false);
                    case "UTF8BOM":
                        return new UTF8Encoding(true);
                    case "UNICODE":
                    case "UTF16":
                    case "UTF16LE":
                        return Encoding.Unicode;
                    case "ANSI":
                    case "DEFAULT":
                        return Encoding.Default;
                }
                // Other names go to Encoding.GetEncoding; an unknown name throws and ends in
                // UTF-8.
                return Encoding.GetEncoding(name);
            }
            catch (Exception)
            {
                return Encoding.UTF8;
            }
        }

        /// <summary>
        /// Choice buttons from a JSON array of texts or from lines; empty lines are skipped.
        /// </summary>
        public static List<CommonOptionInfo> ConvertToOptions(this string text)
        {
            var items = new List<string>();
            if (!string.IsNullOrWhiteSpace(text))
            {
                try
                {
                    // Text starting with '[' is read as JSON; if that fails, it is read as lines.
                    items = text.TrimStart().StartsWith("[") ? JsonUtil.JsonToObject<List<string>>(text) : text.ToRows();
                }
                catch (Exception)
                {
                    items = text.ToRows();
                }
            }
            // Whitespace-only entries are dropped too. Title and Value are the same text.
            return items.Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => new CommonOptionInfo { Title = x, Value = x }).ToList();
        }

        /// <summary>
        /// Full-width punctuation (as typed with a Chinese input method) turned into ASCII, e.g.
        /// "1，2：3" gives "1,2:3".
        /// </summary>
        public static string ToEnSymbol(this string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            var builder = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                switch (c)
                {
                    // U+3000 lies outside the full-width block, so it is mapped on its own, as are
                    // the CJK full stop and brackets below.
                    case '\u3000': builder.Append(' '); break;
                    case '\u3002': builder.Append('.'); break;
                    // Curly quotes are not full-width forms either, so each is mapped by hand.
                    case '\u201C':
                    case '\u201D': builder.Append('"'); break;
                    case '\u2018':
                    case '\u2019': builder.Append('\''); break;
                    case '\u3010': builder.Append('['); break;
                    case '\u3011': builder.Append(']'); break;
                    default:
                        // The full-width forms U+FF01..U+FF5E map onto ASCII 0x21..0x7E.
                        builder.Append(c >= '\uFF01' && c <= '\uFF5E' ? (char)(c - 0xFEE0) : c);
                        break;
                }
            }
            return builder.ToString();
        }

        public static string Join(this IEnumerable<string> items, string separator)
        {
            return string.Join(separator, items);
        }
    }
}
