/*
 * Transforms one input string according to a selected processing type and publishes the outcome
 * through the action's output variables. Excute reads the text, the processing type and an
 * exception flag from InputVariables, then runs a single switch branch inside a try block. A
 * failed branch either rethrows or sets isSuccess to false, depending on the flag. Afterwards,
 * every output variable is visited: IsSuccess always gets the flag, while Result is only assigned
 * when processing succeeded.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace EfficiencyTool.Action.Actions
{
    public class TextProcessingAction : ActionBase
    {
        public override ActionType ActionType => ActionType.TextProcessing;
        public override void Excute()
        {
            var text = ExpressionUtil.GetValue(InputVariables, LanguageKey.InputText, Id)?.ToString();
            // A null or empty input ends the action here, before any output variable is written,
            // so IsSuccess and Result keep whatever values they had before.
            if (string.IsNullOrEmpty(text)) return;
            var processingType = InputVariables.FirstOrDefault(x => LanguageKey.ProcessingType.Equals(x.Type)).Value.ToEnum<LanguageKey>();
            // The flag is set only when the stored value's string form is exactly "True", which is
            // what a boolean true produces; any other text, or a missing variable, means failures
            // are swallowed.
            var isExcepetionNeedThrow = "True" == InputVariables.FirstOrDefault(x => LanguageKey.IsExcepetionNeedThrow.Equals(x.Type))?.Value?.ToString();
            var result = string.Empty;
            var isSuccess = true;
            Encoding encoding = null;
            try
            {
                switch (processingType)
                {
                    case LanguageKey.ToUpper:
                        result = text.ToUpper();
                        break;
                    case LanguageKey.ToLower:
                        result = text.ToLower();
                        break;
                    case LanguageKey.FlipText:
                        var tempArray = text.ToArray();
                        Array.Reverse(tempArray);
                        result = new string(tempArray);
                        break;
                    // Negative startIndex counts from the end of the text, and length 0 means "to
                    // the boundary". For "abcdef": start 1 and length -2 gives Substring(1, 3) =
                    // "bcd"; start -2 and length 0 gives Substring(0, 4) = "abcd"; start -2 and
                    // length 2 gives Substring(2, 2) = "cd". Out-of-range values throw inside the
                    // try and are handled by the catch.
                    case LanguageKey.Substring:
                        var length = Convert.ToInt32(InputVariables.FirstOrDefault(x => LanguageKey.Length.Equals(x.Type)).Value);
                        var startIndex = Convert.ToInt32(InputVariables.FirstOrDefault(x => LanguageKey.StartIndex.Equals(x.Type)).Value);
                        if (startIndex < 0)
                        {
                            var newStartIndex = text.Length + startIndex;
                            if (length == 0)
                                result = text.Substring(0, newStartIndex);
                            else if (length < 0)
                                result = text.Substring(text.Length + length, startIndex - length);
                            else
                                result = text.Substring(newStartIndex - length, length);
                        }
                        else
                        {
                            if (length == 0)
                                result = text.Substring(startIndex);
                            else if (length < 0)
                                result = text.Substring(startIndex, text.Length + length - startIndex);
                            else
                                result = text.Substring(startIndex, length);
                        }
                        break;
                    case LanguageKey.LTrim:
                        result = text.TrimStart();
                        break;
                    case LanguageKey.RTrim:
                        result = text.TrimEnd();
                        break;
                    case LanguageKey.Trim:
                        result = text.Trim();
                        break;
                    case LanguageKey.UrlEncode:
                        // The Encoding input is converted with ToEncoding and passed to
                        // HttpUtility, so the percent-escaped bytes depend on the chosen character
                        // set.
                        encoding = InputVariables.FirstOrDefault(x => LanguageKey.Encoding.Equals(x.Type)).Value.ToString().ToEncoding();
                        result = HttpUtility.UrlEncode(text, encoding);
                        break;
                    case LanguageKey.UrlDecode:
                        encoding = InputVariables.FirstOrDefault(x => LanguageKey.Encoding.Equals(x.Type)).Value.ToString().ToEncoding();
                        result = HttpUtility.UrlDecode(text, encoding);
                        break;
                    case LanguageKey.HtmlEncode:
                        result = HttpUtility.HtmlEncode(text);
                        break;
                    case LanguageKey.HtmlDecode:
                        result = HttpUtility.HtmlDecode(text);
                        break;
                    case LanguageKey.Base64Encode:
                        encoding = InputVariables.FirstOrDefault(x => LanguageKey.Encoding.Equals(x.Type)).Value.ToString().ToEncoding();
                        // The text is turned into bytes with the chosen encoding before Base64
                        // conversion; decoding must use the same encoding to round-trip.
                        var data = encoding.GetBytes(text);
                        result = Convert.ToBase64String(data);
                        break;
                    case LanguageKey.Base64Decode:
                        encoding = InputVariables.FirstOrDefault(x => LanguageKey.Encoding.Equals(x.Type)).Value.ToString().ToEncoding();
                        // Invalid Base64 input throws FormatException, which leads to the catch
                        // rather than to a partial result.
                        var bytes = Convert.FromBase64String(text);
                        result = encoding.GetString(bytes);
                        break;
                    case LanguageKey.RemoveDuplicateRows:
                        // Rows are rejoined with "\r\n" no matter which line break the input used.
                        var rowsForDuplicate = text.ToRows();
                        // Blank or whitespace-only rows are removed, then rows that repeat keep
                        // only their first occurrence.
                        var removedRowsForDuplicate = rowsForDuplicate.Where(x => string.IsNullOrEmpty(x.Trim())).ToList();
                        foreach (var removedRow in removedRowsForDuplicate)
                            rowsForDuplicate.Remove(removedRow);
                        result = string.Join("\r\n", rowsForDuplicate.Distinct());
                        break;
                    case LanguageKey.RemoveEmptyRows:
                        var rows = text.ToRows();
                        var removedRows = rows.Where(x => string.IsNullOrEmpty(x.Trim())).ToList();
                        // All blank rows are removed; each Remove deletes the first row equal to
                        // the value, once per blank match.
                        for (int i = 0; i < removedRows.Count; i++)
                            rows.Remove(removedRows[i]);
                        result = string.Join("\r\n", rows);
                        break;
                    case LanguageKey.SortRows:
                        var sortRows = text.ToRows();
                        // OrderBy uses the default string comparer, so the order follows the
                        // current culture's rules rather than ordinal character codes.
                        result = string.Join("\r\n", sortRows.OrderBy(x => x));
                        break;
                    case LanguageKey.SortDescendingRows:
                        var sortDescendingRows = text.ToRows();
                        result = string.Join("\r\n", sortDescendingRows.OrderByDescending(x => x));
                        break;
                    case LanguageKey.ToTitleCase:
                        // ToTitleCase uses the current thread's culture and leaves words that are
                        // entirely uppercase unchanged.
                        result = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(text);
                        break;
                    case LanguageKey.JsonFormat:
                        // Only the first character picks the parser: "[" means a JSON array,
                        // anything else is parsed as an object, so input with leading whitespace
                        // before "[" fails as an object.
                        if ("[" == text.Substring(0, 1))
                            result = JsonUtil.ObjectToJson(JArray.Parse(text));
                        else
                            result = JsonUtil.ObjectToJson(JObject.Parse(text));
                        break;
                    case LanguageKey.Escape:
                        // Regex.Unescape turns escape sequences such as \n or \t in the text into
                        // the actual characters.
                        result = Regex.Unescape(text);
                        break;
                    case LanguageKey.FlipRows:
                        var rowsForFlip = text.ToRows().ToArray();
                        Array.Reverse(rowsForFlip);
                        result = string.Join("\r\n", rowsForFlip);
                        break;
                }
            }
            catch
            {
                if (isExcepetionNeedThrow)
                    throw;
                isSuccess = false;
            }

            foreach (var item in OutputVariables)
            {
                switch (item.Type)
                {
                    case LanguageKey.IsSuccess:
                        item.Value = isSuccess;
                        break;
                    case LanguageKey.Result:
                        // On failure Result is left untouched, so callers must check IsSuccess
                        // before trusting it.
                        if (isSuccess)
                            item.Value = result;
                        break;
                }
            }
        }
    }
}
