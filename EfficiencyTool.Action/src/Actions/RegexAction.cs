/*
 * Runs a regular expression over an input text and publishes the matches in several forms: a list
 * of all matched strings, the first five as single values, the raw MatchCollection, the first
 * Match object and a success flag. Case is ignored when the 忽略大小写 input is "True" or "Yes". An
 * empty input or pattern ends the step without writing outputs.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.Models.DataStructures;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace EfficiencyTool.Action.Actions {
    public class RegexAction : ActionBase {
        public override ActionType ActionType => ActionType.正则表达式提取;

        public override void Excute() {
            var type = InputVariables.First(x => x.Type == LanguageKey.匹配模式).Value.ToEnum<LanguageKey>();
            var input = ExpressionUtil.GetValue(InputVariables, LanguageKey.原文, Id)?.ToString();
            var pattern = ExpressionUtil.GetValue(InputVariables, LanguageKey.正则表达式, Id)?.ToString();
            var ignoreCase = ExpressionUtil.GetValue(InputVariables, LanguageKey.忽略大小写, Id)?.ToString();
            // The step editor has no such switch: a step without one does not throw when nothing matches.
            var isThrowException = (bool)(InputVariables.FirstOrDefault(x => x.Type == LanguageKey.处理异常)?.Value ?? false);
            // Returning here leaves every output, including the success flag, at its previous
            // value.
            if (string.IsNullOrEmpty(input) || string.IsNullOrEmpty(pattern)) {
                return;
            }
            MatchCollection matches;
            if ("True".Equals(ignoreCase) || "Yes".Equals(ignoreCase)) {
                matches = Regex.Matches(input, pattern, RegexOptions.IgnoreCase);
            } else {
                matches = Regex.Matches(input, pattern);
            }
            // With the switch on, zero matches stop the flow with an exception before any output
            // is written.
            if (isThrowException && 0 == matches.Count) {
                throw new Exception(LanguageUtil.GetValue(LanguageKey.Action_Regex_NotMatch));
            }
            // Example: input "a1b22" with pattern \d+ gives "1" and "22", so 结果1 is "1", 结果2 is
            // "22", and 结果3 to 结果5 are left unchanged.
            List<string> matchResults = new List<string>();
            foreach (Match itemMatch in matches) {
                matchResults.Add(itemMatch.Value);
            }
            foreach (var item in OutputVariables) {
                switch (item.Type) {
                    case LanguageKey.结果列表:
                        item.Value = matchResults;
                        break;
                    // Each numbered result is assigned only when that many matches exist.
                    // Otherwise it keeps its earlier value.
                    case LanguageKey.结果1:
                        if (matchResults.Count > 0) {
                            item.Value = matchResults[0];
                        }
                        break;
                    case LanguageKey.结果2:
                        if (matchResults.Count > 1) {
                            item.Value = matchResults[1];
                        }
                        break;
                    case LanguageKey.结果3:
                        if (matchResults.Count > 2) {
                            item.Value = matchResults[2];
                        }
                        break;
                    case LanguageKey.结果4:
                        if (matchResults.Count > 3) {
                            item.Value = matchResults[3];
                        }
                        break;
                    case LanguageKey.结果5:
                        if (matchResults.Count > 4) {
                            item.Value = matchResults[4];
                        }
                        break;

                    case LanguageKey.匹配组对象:
                        // Unlike 结果列表, these hold Match objects, so groups and positions stay
                        // reachable.
                        item.Value = matches;
                        break;
                    case LanguageKey.第0匹配组:
                        if (matches.Count > 0) {
                            item.Value = matches[0];
                        }
                        break;
                    case LanguageKey.是否成功:
                        item.Value = matchResults.Count > 0;
                        break;
                }
            }
        }
    }
}
