/*
 * Resolves user-written text that refers to an action's variables. It rewrites "$={name}"
 * placeholders, or bare "{name}" placeholders in text that starts with "$$", into DynamicExpresso
 * identifiers, then either evaluates the result or splices each variable's text back in. The
 * id-based overloads build a fresh Interpreter from GlobalVariable.DynamicExpressoVariables[id],
 * which maps variable names to interpreter identifiers, and from the values in
 * GlobalVariable.ActionGlobalVariables[id], then hand off to the overloads that take names and an
 * interpreter. TypeConvert coerces any result to a VariableValueType, with failedStop choosing
 * between throwing and returning null when a value cannot be converted. Condition evaluates a
 * small boolean language of comparisons joined by &&, || and parentheses, reading variable values
 * from the same per-id store.
 */
using DynamicExpresso;
using EfficiencyTool.Action.Models.Variables;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;

namespace EfficiencyTool.Action.Utils
{
    /// <summary>
    /// Holds no state of its own; all variable data is read from GlobalVariable at call time.
    /// </summary>
    public static class ExpressionUtil
    {
        #region 获取数值

        /// <summary>
        /// 获取数值
        /// </summary>
        /// <param name="variables"></param>
        /// <param name="type"></param>
        /// <param name="id"></param>
        /// <param name="valueType"></param>
        /// <param name="failedStop"></param>
        /// <returns></returns>
        public static object GetValue(this List<VariableInfo> variables, LanguageKey type, string id, VariableValueType? valueType = null, bool failedStop = false)
        {
            // Only the first variable of the requested type is used; with none, the result is null
            // whatever failedStop says.
            var variable = variables.FirstOrDefault(x => x.Type == type);
            if (variable == null) return null;
            // An explicit valueType overrides the variable's own declared type.
            if (valueType == null) valueType = variable.ValueType;

            // A variable with no name holds raw text to be resolved against the action's named
            // variables, so its value goes through the placeholder and expression pipeline; a
            // named variable already holds a value and is only converted.
            if (String.IsNullOrEmpty(variable.Name))
            {
                return GetValue(id, variable.Value?.ToString(), valueType, failedStop);
            }
            else
            {
                return variable.Value.TypeConvert(valueType.Value, failedStop);
            }
        }

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="id"></param>
        /// <param name="str"></param>
        /// <param name="valueType"></param>
        /// <param name="failedStop"></param>
        /// <returns></returns>
        public static object GetValue(this string id, string str, VariableValueType? valueType = null, bool failedStop = false)
        {
            if (String.IsNullOrEmpty(str)) return str;
            // names maps each user-facing variable name (key) to the identifier it is registered
            // under in the interpreter (value); the same map drives the placeholder rewrite in the
            // overload called at the end.
            var names = GlobalVariable.DynamicExpressoVariables[id];

            // A new Interpreter per call, so the values registered here reflect the variables at
            // this moment and are not shared with other calls.
            var target = new Interpreter();
            var vars = GlobalVariable.ActionGlobalVariables[id].Variables;
            foreach (var item in names)
            {
                var variable = vars.FirstOrDefault(x => x.Name == item.Key);
                // Each value is first brought to its variable's declared type, so expressions see,
                // for example, a long for an Integer variable stored as text; null values are
                // registered as null without conversion.
                target.SetVariable(item.Value, variable.Value == null ? variable.Value : variable.Value.TypeConvert(variable.ValueType, failedStop));
            }
            return GetValue(str, names, target, valueType, failedStop);
        }

        public static object GetValue(string str, ConcurrentDictionary<string, string> names, Interpreter target, VariableValueType? valueType = null, bool failedStop = false)
        {
            List<string> newNames;
            bool isExpression;
            // After this call, str has its placeholders replaced by interpreter identifiers,
            // newNames lists each identifier (with any [n] index) that was substituted, and
            // isExpression says whether the text used placeholder syntax at all.
            str = str.GetExpression(names, out newNames, out isExpression);
            object oo = null;
            if (isExpression)
            {
                try
                {
                    // The whole rewritten text is tried as one expression first, so "$={count}+1"
                    // with count mapped to v1 becomes "v1+1" and yields the sum.
                    oo = target.Eval(str);
                }
                catch (Exception)
                {
                    try
                    {
                        // Fallback when the text is not a valid expression, treating it as a
                        // template: each identifier is evaluated on its own and its text form
                        // replaces it, so "Total: v1 items" becomes "Total: 5 items" when v1 is 5.
                        foreach (var item in newNames)
                        {
                            var value = target.Eval(item);
                            str = str.Replace(item, value.TypeConvert(VariableValueType.Text, failedStop)?.ToString());
                        }
                    }
                    catch (Exception)
                    {
                        // Any failure in the per-identifier evaluation or in the Text conversion
                        // ends here, and the partially replaced string is discarded.
                        if (failedStop) throw;
                        return null;
                    }
                    oo = str;
                }
            }
            else
            {
                // Text with no placeholder syntax is passed on unchanged and is only
                // type-converted.
                oo = str;
            }

            // Without a requested type, the raw interpreter result or string is returned as it is.
            if (valueType == null) return oo;
            return oo.TypeConvert(valueType.Value, failedStop);
        }

        #endregion 获取数值

        #region 获取表达式

        /// <summary>
        /// 获取表达式
        /// </summary>
        /// <param name="id"></param>
        /// <param name="str"></param>
        /// <param name="failedStop"></param>
        /// <returns></returns>
        public static string GetExpression(this string id, string str, bool failedStop = false)
        {
            // Unlike GetValue, this never evaluates the text as a whole; it always returns a
            // string with each placeholder replaced by its variable's text.
            if (String.IsNullOrEmpty(str)) return str;
            var names = GlobalVariable.DynamicExpressoVariables[id];

            // Interpreter setup mirrors the id-based GetValue: identifiers come from
            // DynamicExpressoVariables[id], and values come from the action's variables converted
            // to their declared types.
            var target = new Interpreter();
            var vars = GlobalVariable.ActionGlobalVariables[id].Variables;
            foreach (var item in names)
            {
                var variable = vars.FirstOrDefault(x => x.Name == item.Key);
                target.SetVariable(item.Value, variable.Value == null ? variable.Value : variable.Value.TypeConvert(variable.ValueType, failedStop));
            }
            return str.GetExpression(names, target, failedStop);
        }

        public static string GetExpression(this string str, ConcurrentDictionary<string, string> names, Interpreter target, bool failedStop = false)
        {
            List<string> newNames;
            bool isExpression;
            str = str.GetExpression(names, out newNames, out isExpression);
            // Text without placeholder syntax is returned after the rewrite, which may only have
            // normalized the spacing in "$=  {".
            if (!isExpression) return str;

            try
            {
                // Identifiers are substituted in newNames order with string.Replace, so every
                // occurrence of an identifier's text in the string is replaced.
                foreach (var item in newNames)
                {
                    var value = target.Eval(item);
                    str = str.Replace(item, value.TypeConvert(VariableValueType.Text, failedStop)?.ToString());
                }
            }
            catch (Exception)
            {
                // With failedStop false, a failed evaluation returns null rather than partially
                // substituted text.
                if (failedStop) throw;
                return null;
            }
            return str;
        }

        public static string GetExpression(this string str, ConcurrentDictionary<string, string> names, out List<string> newNames, out bool isExpression)
        {
            // The outputs are set first, so callers get an empty list and false even for null or
            // empty input.
            newNames = new List<string>();
            isExpression = false;
            if (String.IsNullOrEmpty(str)) return str;

            Regex regex_blank = new Regex("\\$=\\s{1,}\\{", RegexOptions.IgnoreCase);
            // Collapses whitespace between "$=" and "{", so "$=  {name}" is matched like
            // "$={name}".
            str = regex_blank.Replace(str, "$={");

            // regex_expression matches "$={...}" and rege_dynamicExpresso matches bare "{...}",
            // both with no braces inside; regex_num takes the greedy text between the first "["
            // and the last "]" as an index suffix.
            Regex regex_expression = new Regex("\\$=\\{[^{}]*\\}");
            Regex rege_dynamicExpresso = new Regex("\\{[^{}]*\\}");
            Regex regex_num = new Regex(@"(?i)(?<=\[)(.*)(?=\])");
            // The "$={...}" syntax takes priority; the bare "{...}" form is only considered when
            // no "$={...}" placeholder is present.
            if (regex_expression.IsMatch(str))     //即这个字符串包含 $= { }
            {
                // isExpression becomes true as soon as the syntax is present, even if none of the
                // placeholder names is found in names; unknown placeholders stay in the text
                // untouched.
                isExpression = true;
                var matchs = regex_expression.Matches(str);
                foreach (Match item in matchs)
                {
                    var val = item.Value;
                    var name = val.Replace("$={", "").Replace("}", "");
                    var strNum = regex_num.Match(name).Value;
                    // Indexed access: "$={list[2]}" gives name "list[2]" and num 2, and with
                    // "list" mapped to v3 the placeholder becomes "v3[2]". Bracket content that is
                    // not an int falls through to a plain lookup of the whole name.
                    if (!String.IsNullOrEmpty(strNum) && int.TryParse(strNum, out int num))
                    {
                        name = name.Replace($"[{num}]", "");
                        if (names.ContainsKey(name))
                        {
                            newNames.Add($"{names[name]}[{num}]");
                            str = str.Replace(item.Value, $"{names[name]}[{num}]");
                        }
                    }
                    else
                    {
                        if (names.ContainsKey(name))
                        {
                            newNames.Add(names[name]);
                            str = str.Replace(item.Value, names[name]);
                        }
                    }
                }
            }
            else if (rege_dynamicExpresso.IsMatch(str))  //即这个字符串包含 { }
            {
                var matchs = rege_dynamicExpresso.Matches(str);
                // Bare braces count as placeholders only when nothing but whitespace precedes the
                // first "$$"; otherwise the string is returned unchanged with isExpression false,
                // so ordinary text containing braces is left alone.
                if (str.Contains("$$") && string.IsNullOrEmpty(str.Split(new string[] { "$$" }, StringSplitOptions.None)[0].Trim()))
                {
                    isExpression = true;
                    // The string is rebuilt from SubList(1) of its "$$"-split parts, joined again
                    // with "$$"; the brace matches were taken before this step and are looked up
                    // in the rebuilt text.
                    str = string.Join("$$", str.Split(new string[] { "$$" }, StringSplitOptions.None).SubList(1));
                    foreach (Match item in matchs)
                    {
                        var val = item.Value;
                        var name = val.Replace("'{", "").Replace("}'", "")
                                     .Replace("\"{", "").Replace("}\"", "")
                                     .Replace("{", "").Replace("}", "");
                        var strNum = regex_num.Match(name).Value;
                        if (!String.IsNullOrEmpty(strNum) && int.TryParse(strNum, out int num))
                        {
                            name = name.Replace($"[{num}]", "");
                            if (names.ContainsKey(name))
                            {
                                newNames.Add($"{names[name]}[{num}]");
                                str = str.Replace(item.Value, $"{names[name]}[{num}]");
                            }
                        }
                        else
                        {
                            if (names.ContainsKey(name))
                            {
                                newNames.Add(names[name]);
                                // In the non-indexed case, a placeholder wrapped in single or
                                // double quotes is replaced together with its quotes, so
                                // "'{name}'" becomes the bare identifier rather than a string
                                // literal; the indexed branch replaces only the braced text.
                                str = str.Replace("'" + item.Value + "'", names[name]).Replace("\"" + item.Value + "\"", names[name]).Replace(item.Value, names[name]);
                            }
                        }
                    }
                }
            }
            return str;
        }

        #endregion 获取表达式

        #region 值类型转换

        /// <summary>
        /// 值类型转换
        /// </summary>
        /// <param name="value"></param>
        /// <param name="valueType"></param>
        /// <param name="failedStop"></param>
        /// <returns></returns>
        public static object TypeConvert(this object value, VariableValueType valueType, bool failedStop = false)
        {
            // Each case accepts a fixed set of source types. For an unsupported value, most cases
            // throw when failedStop is true and return null otherwise, but Dictionary throws
            // regardless and the default case returns the value unchanged.
            switch (valueType)
            {
                case VariableValueType.Text:
                    // Text: byte arrays become Base64, string lists are joined with CRLF, dates
                    // use the "yyyy-MM-dd HH:mm:ss" pattern, and dynamic objects and string-keyed
                    // dictionaries are serialized to JSON.
                    if (value is string) return value;
                    if (value is byte[] vbArr) return Convert.ToBase64String(vbArr);
                    if (value is List<string> strs) return String.Join("\r\n", strs);
                    if (value is DateTime vdate) return vdate.ToString("yyyy-MM-dd HH:mm:ss");
                    if (value is DynamicObject obj) return JsonUtil.ObjectToJson(obj);
                    if (value is Dictionary<string, object>) return JsonUtil.ObjectToJson(value);
                    if (value is null) return null;
                    return value.ToString();

                case VariableValueType.Image:
                    var arrImg = ImageUtil.ToByte(value);
                    // A null image is an error only under failedStop; otherwise the null is
                    // returned to the caller.
                    if (arrImg == null && failedStop)
                    {
                        LogUtil.Logger.Error("value:" + value.ToString());
                        LogUtil.Logger.Error("Type:" + value.GetType().Name);
                        throw new Exception("类型转换失败");
                    }
                    return arrImg;

                case VariableValueType.Bool:
                    if (value is bool) return value;
                    if (value is string)
                    {
                        // Only the exact, case-sensitive strings "True" and "Yes" short-circuit to
                        // true. Any other text is evaluated by a fresh interpreter, so "1 > 0"
                        // yields true and text that fails to evaluate yields false; the
                        // interpreter's result is returned as produced.
                        if (object.Equals("True", value.ToString()) || object.Equals("Yes", value.ToString())) return true;

                        var interpreter = new Interpreter();
                        try
                        {
                            var b = interpreter.Eval(value.ToString());
                            return b;
                        }
                        catch { return false; }
                    }
                    if (failedStop)
                        throw new Exception("类型转换失败");
                    else
                        return null;

                case VariableValueType.Float:
                    // Strings parse as double, while double, long and int pass through unchanged,
                    // so a Float result is not always a double; a DateTime becomes a timestamp via
                    // ToTimestamp.
                    if (value is string)
                    {
                        if (double.TryParse(value.ToString(), out double r)) return r;
                        if (failedStop)
                            throw new Exception("类型转换失败");
                        else
                            return null;
                    }
                    else if (value is double || value is long || value is int) return value;
                    else if (value is DateTime) return ((DateTime)value).ToTimestamp();

                    if (failedStop)
                        throw new Exception("类型转换失败");
                    else
                        return null;

                case VariableValueType.Integer:
                    if (value is string)
                    {
                        // Decimal parsing runs first and base 16 is the fallback: "42" gives the
                        // long 42, while "ff" fails as decimal and gives the int 255.
                        if (long.TryParse(value.ToString(), out long v)) return v;
                        try
                        {
                            return Convert.ToInt32(value.ToString(), 16);
                        }
                        catch { }
                        if (failedStop)
                            throw new Exception("类型转换失败");
                        else
                            return null;
                    }
                    else if (value is double)
                    {
                        try
                        {
                            // A double is converted through its string form and TryLong.
                            return value.ToString().TryLong();
                        }
                        catch
                        {
                            if (failedStop)
                                throw new Exception("类型转换失败");
                            else return null;
                        }
                    }
                    else if (value is long || value is int)
                        return value;
                    else if (value is DateTime)
                        return ((DateTime)value).ToTimestamp();
                    else if (value is IntPtr id)
                    {
                        // The explicit IntPtr-to-int conversion throws OverflowException when the
                        // pointer value exceeds the int range.
                        return (int)id;
                    }
                    else

                    if (failedStop)
                        throw new Exception("类型转换失败");
                    else
                        return null;

                case VariableValueType.DateTime:
                    if (value is string)
                    {
                        // DateTime.TryParse runs first, so only text it rejects is tried as a
                        // numeric timestamp through TimeStampUtil.ToDateTime.
                        if (DateTime.TryParse(value.ToString(), out DateTime dt)) return dt;
                        if (long.TryParse(value.ToString(), out long lo))
                        {
                            return TimeStampUtil.ToDateTime(lo);
                        }
                        if (failedStop)
                            throw new Exception("类型转换失败");
                        else
                            return null;
                    }
                    else if (value is long)
                        return ((long)value).ToDateTime();
                    else if (value is DateTime)
                        return value;
                    else
                    if (failedStop)
                        throw new Exception("类型转换失败");
                    else
                        return null;

                case VariableValueType.ListText:
                    if (value is List<string>) return value;
                    // Any non-null value is handled here through its string form; null falls to
                    // the else branch.
                    if (value is string || value != null)
                    {
                        var sValue = value.ToString();
                        try
                        {
                            // JSON array text such as ["a","b"] is tried first; text that fails to
                            // deserialize falls back to splitting.
                            return sValue.JsonToObject<List<string>>();
                        }
                        catch { }
                        string[] arr = null;
                        // Only one separator is used, chosen in the order \r, \n, \t, and leftover
                        // control characters are stripped from each piece, so "a\r\nb" splits on
                        // \r into "a" and "\nb" and ends as ["a","b"].
                        if (sValue.Contains("\r"))
                        {
                            arr = value.ToString().Split(new char[] { '\r' });
                        }
                        else if (sValue.Contains("\n"))
                        {
                            arr = value.ToString().Split(new char[] { '\n' });
                        }
                        else if (sValue.Contains("\t"))
                        {
                            arr = value.ToString().Split(new char[] { '\t' });
                        }
                        else
                        {
                            arr = new string[] { sValue };
                        }
                        return arr.Select(x => x.Replace("\r", "").Replace("\n", "").Replace("\t", "")).ToList();
                    }
                    else
                    {
                        if (failedStop)
                            throw new Exception("类型转换失败");
                        return null;
                    }

                case VariableValueType.Dictionary:
                    if (value is Dictionary<string, object>) return value;
                    // Strings are parsed as a JSON object into a string-keyed dictionary.
                    if (value is string) return ((string)value).JsonToObject<Dictionary<string, object>>();
                    // A stored dictionary reads back from its JSON as an object node.
                    if (value is Newtonsoft.Json.Linq.JObject) return value.TryDictionary<string, object>();
                    if (value == null) return value;
                    // Any other type throws even when failedStop is false.
                    throw new Exception("类型转换失败");

                default:
                    return value;
            }
        }

        #endregion 值类型转换

        #region 执行判断

        /// <summary>
        /// 执行判断，最高支持括号三层嵌套，例如 (([id1]更多文本==真 && 16543>=[id2]) || [id3]==222&&[id4]>=555)&&([id1]包含"我是文本" || (([id1]更多文本==真 && 16543>=[id2]) || [id3]==222&&[id4]>=555))
        ///
        /// 优先级为括号，与，或（停止符依次加1，前面同级）
        /// </summary>
        /// <param name="id"></param>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool Condition(this string id, string str)
        {
            // Empty or null conditions are false. Parenthesized groups are reduced
            // innermost-first: each group with no inner parentheses is evaluated and replaced in
            // the text by "True" or "False". The loop repeats until no parentheses remain, so
            // "($={a}>1 && $={b}<2) || $={c}==3" becomes "False || $={c}==3" when the group is
            // false.
            if (string.IsNullOrEmpty(str)) return false;
            var parenthesesRegex = new Regex("\\([^()]*\\)");
            while (true)
            {
                if (!parenthesesRegex.IsMatch(str)) break;
                foreach (Match item in parenthesesRegex.Matches(str))
                {
                    var value = item.Value.Substring(1, item.Value.Length - 2);
                    var result = NotParenthesesCondition(id, value);
                    // Replace swaps every identical occurrence of the group at once; identical
                    // groups evaluate the same, so the result does not change.
                    str = str.Replace(item.Value, result.ToString());
                }
            }
            return NotParenthesesCondition(id, str);
        }

        /// <summary>
        /// 执行无括号的判断，优先级为与，或
        /// </summary>
        /// <param name="id"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static bool NotParenthesesCondition(string id, string value)
        {
            bool result = false;
            //如果无括号，最高优先级为 && 其次为 ||
            if (value.Contains("||") && value.Contains("&&"))
            {
                //这种情况为特殊情况，最先解决 &&
                List<bool> listResult = new List<bool>();
                // With both operators present, the text is split on || first and each piece on &&,
                // so && binds tighter: "A && B || C" is read as (A and B) or C.
                var listValue = value.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in listValue)
                {
                    var para = item.Split(new string[] { "&&" }, StringSplitOptions.RemoveEmptyEntries);
                    // A piece made only of "&&" separators splits to nothing and is resolved
                    // whole.
                    if (para.Length == 0) listResult.Add(SingleResolution(id, item));
                    else
                    {
                        List<bool> listInResult = new List<bool>();
                        foreach (var p in para)
                        {
                            listInResult.Add(SingleResolution(id, p));
                        }
                        // Distinct collapses the piece's results: a single remaining value means
                        // all operands agreed, and that value is the AND result; mixed results
                        // give false.
                        listInResult = listInResult.Distinct().ToList();
                        if (object.Equals(1, listInResult.Count)) listResult.Add(listInResult.First());
                        else listResult.Add(false);
                    }
                }
                // The OR holds if any piece is true; every piece is still evaluated, with no
                // short-circuit.
                result = listResult.Contains(true);
            }
            else if (value.Contains("||"))
            {
                List<bool> listResult = new List<bool>();
                var listValue = value.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                foreach (var item in listValue)
                {
                    listResult.Add(SingleResolution(id, item));
                }
                result = listResult.Contains(true);
            }
            else if (value.Contains("&&"))
            {
                var para = value.Split(new string[] { "&&" }, StringSplitOptions.RemoveEmptyEntries);
                // A value made only of "&&" separators leaves result false.
                if (para.Length > 0)
                {
                    List<bool> listInResult = new List<bool>();
                    foreach (var p in para)
                    {
                        listInResult.Add(SingleResolution(id, p));
                    }
                    listInResult = listInResult.Distinct().ToList();
                    if (object.Equals(1, listInResult.Count)) result = listInResult.First();
                    else result = false;
                }
            }
            else
            {
                result = SingleResolution(id, value);
            }
            return result;
        }

        private static bool SingleResolution(string id, string str)
        {
            // Only a single space after "$=" is normalized here, unlike the rewrite in
            // GetExpression, which collapses any whitespace.
            str = str.Replace("$= {", "$={");
            bool result = false;
            Regex regex_expression = new Regex("\\$=\\{[^{}]*\\}");
            if (regex_expression.IsMatch(str))     //即这个字符串包含 $= { }
            {
                // Only the first placeholder in the operand is used, and the variable is looked up
                // by name among the action's variables, with the first match winning.
                var matchResult = regex_expression.Match(str);
                var name = matchResult.Value.Replace("$={", "").Replace("}", "");
                var vi = GlobalVariable.ActionGlobalVariables[id].Variables.FirstOrDefault(x => x.Name == name);
                result = Condition(str, vi);
            }
            else if (object.Equals("True", str))
            {
                result = true;
            }
            else if (object.Equals("False", str))
            {
                result = false;
            }
            else
            {
                // Operands without a placeholder are compared as literals.
                result = Condition(str);
            }
            return result;
        }

        private static bool Condition(string str)
        {
            string symbol = null;
            // The order matters: two-character operators are tested before their one-character
            // prefixes, so "a>=3" is not split on ">". Only the first operator in this list that
            // occurs is used.
            if (str.Contains(">=")) symbol = ">=";
            else if (str.Contains(">")) symbol = ">";
            else if (str.Contains("<=")) symbol = "<=";
            else if (str.Contains("<")) symbol = "<";
            else if (str.Contains("==")) symbol = "==";
            else if (str.Contains("!=")) symbol = "!=";

            if (!string.IsNullOrEmpty(symbol))
            {
                // The left side is the text before the first operator, and the right side keeps
                // the operator in front of the text after the last one. "16543>=200" gives "16543"
                // and ">=200", and the numeric left side selects ConditionNumber, which here
                // yields true.
                var strs = str.Split(new string[] { symbol }, StringSplitOptions.None);
                var value2 = symbol + strs.Last();
                if (Double.TryParse(strs.First(), out double d))
                {
                    return ConditionNumber(d, value2);
                }
                else if (strs.First().Contains(".Length"))
                {
                    return ConditionText(strs.First().Replace(".Length", ""), ".Length" + value2);
                }
                else
                {
                    return ConditionText(strs.First(), value2);
                }
            }
            else if (str.Contains("String.IsNullOrEmpty("))
            {
                str = str.Replace("String.IsNullOrEmpty(", "");
                // Only the exact arguments "" and null count as empty.
                return object.Equals("\"\")", str) || object.Equals("null)", str);
            }
            else if (str.Contains(".Contains(\""))
            {
                var strs = str.Split(new string[] { ".Contains(\"" }, StringSplitOptions.None);
                // The receiver's first and last characters (its quotes) are removed, and so are
                // the argument's closing quote and parenthesis, so "\"abc\".Contains(\"b\")"
                // checks "abc" for "b" and returns true.
                var value1 = strs.First().Substring(1, strs.First().Length - 2);
                var value2 = strs.Last().Replace("\")", "");
                return value1.Contains(value2);
            }
            return false;
        }

        private static bool Condition(string str, VariableInfo variable)
        {
            // value2 is the condition with the placeholder removed, so "$={n} >= 3" leaves " >= 3"
            // for the comparison helpers.
            var value2 = str.Replace("$={" + variable.Name + "}", "");
            switch (variable.ValueType)
            {
                case Common.Enums.VariableValueType.Float:
                case Common.Enums.VariableValueType.Integer:
                    // Numeric values go through TryDouble with -1 as the fallback, the same
                    // fallback the helpers use for the right side.
                    return ConditionNumber(variable.Value.TryDouble(-1), value2);

                //Text
                case Common.Enums.VariableValueType.Text:
                    return ConditionText(variable.Value.ToString(), value2);

                //Bool
                case Common.Enums.VariableValueType.Bool:
                    // A negated placeholder "$=!{name}" flips the value before comparing. Spaces
                    // are removed in both branches so that "== false" matches the exact forms in
                    // ConditionBool.
                    if (str.Contains("$=!{" + variable.Name + "}"))
                    {
                        value2 = str.Replace("$=!{" + variable.Name + "}", "");
                        return ConditionBool(!variable.Value.TryBool(), value2.Replace(" ", ""));
                    }
                    else
                    {
                        return ConditionBool(variable.Value.TryBool(), value2.Replace(" ", ""));
                    }

                default:
                    // Variables of any other type, such as lists or dates, make the comparison
                    // false.
                    return false;
            }
        }

        private static bool ConditionNumber(double value1, string value2)
        {
            // Operators are tested in the order ==, !=, >=, >, <=, <; the operator text is removed
            // and the remainder parsed with TryDouble(-1), so value1 5 with ">=3" gives true.
            if (value2.Contains("=="))
            {
                return value1 == value2.Replace("==", "").TryDouble(-1);
            }
            else if (value2.Contains("!="))
            {
                return value1 != value2.Replace("!=", "").TryDouble(-1);
            }
            else if (value2.Contains(">="))
            {
                return value1 >= value2.Replace(">=", "").TryDouble(-1);
            }
            else if (value2.Contains(">"))
            {
                return value1 > value2.Replace(">", "").TryDouble(-1);
            }
            else if (value2.Contains("<="))
            {
                return value1 <= value2.Replace("<=", "").TryDouble(-1);
            }
            else if (value2.Contains("<"))
            {
                return value1 < value2.Replace("<", "").TryDouble(-1);
            }
            return false;
        }

        public static bool ConditionText(string value1, string value2)
        {
            if (value2.Contains(".Length"))
            {
                value2 = value2.Replace(".Length(\"", "").Replace(" ", "");
                if (object.Equals(">", value2.Substring(0, 1)))
                {
                    return value1.Length > value2.Substring(1).TryDouble(-1);
                }
                else if (object.Equals("<", value2.Substring(0, 1)))
                {
                    return value1.Length < value2.Substring(1).TryDouble(-1);
                }
                else if (object.Equals(">=", value2.Substring(0, 1)))
                {
                    return value1.Length >= value2.Substring(1).TryDouble(-1);
                }
                else if (object.Equals("<=", value2.Substring(0, 1)))
                {
                    return value1.Length <= value2.Substring(1).TryDouble(-1);
                }
                else if (object.Equals("==", value2.Substring(0, 1)))
                {
                    return value1.Length == value2.Substring(1).TryDouble(-1);
                }
                else if (object.Equals("!=", value2.Substring(0, 1)))
                {
                    return value1.Length != value2.Substring(1).TryDouble(-1);
                }
            }
            else
            {
                // Text equality: the right side is trimmed and all double quotes are removed, so
                // value1 "abc" with " == \"abc\"" gives true; the comparison is ordinal and
                // case-sensitive.
                if (value2.Contains("=="))
                {
                    return value1 == value2.Replace("==", "").Trim().Replace("\"", "");
                }
                else if (value2.Contains("!="))
                {
                    return value1 != value2.Replace("!=", "").Trim().Replace("\"", "");
                }
                else if (object.Equals("String.IsNullOrEmpty()", value2))
                {
                    return String.IsNullOrEmpty(value1);
                }
                else if (object.Equals("!String.IsNullOrEmpty()", value2))
                {
                    return !String.IsNullOrEmpty(value1);
                }
                else if (value2.Contains(".Contains"))
                {
                    // The ".Contains(\"" and "\")" wrappers are removed, and value1 is tested for
                    // the remaining text.
                    return value1.Contains(value2.Replace(".Contains(\"", "").Replace("\")", ""));
                }
            }

            return false;
        }

        public static bool ConditionBool(bool value1, string value2)
        {
            // An empty remainder means the bare placeholder is the whole condition, so the value
            // itself is returned.
            if (String.IsNullOrEmpty(value2)) return value1;

            if (object.Equals("==true", value2)) return value1;
            else if (object.Equals("!=true", value2)) return !value1;
            else if (object.Equals("==false", value2)) return !value1;
            else if (object.Equals("!=false", value2)) return value1;

            // Any form other than the four exact ones gives false.
            return false;
        }

        #endregion 执行判断
    }
}
