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
                if (int.TryParse(name, out var codePage)) return Encoding.GetEncoding(codePage);
                switch (name.ToUpperInvariant().Replace("-", "").Replace("_", ""))
                {
                    case "UTF8":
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
                    items = text.TrimStart().StartsWith("[") ? JsonUtil.JsonToObject<List<string>>(text) : text.ToRows();
                }
                catch (Exception)
                {
                    items = text.ToRows();
                }
            }
            return items.Where(x => !string.IsNullOrWhiteSpace(x))
                .Select(x => new CommonOptionInfo { Title = x, Value = x }).ToList();
        }
    }
}
