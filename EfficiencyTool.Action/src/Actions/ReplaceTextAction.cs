/*
 * In text mode, replaces every occurrence of an old value in a text with a new value and writes
 * the outcome to the 替换结果 output. Escape sequences in the new value can optionally be turned into
 * control characters.
 */
using System;
using System.Linq;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.WinApis;
using EfficiencyTool.Control.Utils;

namespace EfficiencyTool.Action.Actions {
    public class ReplaceTextAction : ActionBase {
        public override ActionType ActionType => ActionType.替换文本;

        public override void Excute() {
            var type = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.替换方式).Value.ToString();
            var result = "";
            if (type == LanguageKey.文本模式.ToString()) {
                var original = ExpressionUtil.GetValue(InputVariables, LanguageKey.原文, Id)?.ToString();
                var oldValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.旧值, Id)?.ToString();
                if (!string.IsNullOrEmpty(original) && !string.IsNullOrEmpty(oldValue)) {
                    // The new value is read directly, not through ExpressionUtil, and a missing
                    // one means the old value is deleted.
                    var newValue = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.新值)?.Value?.ToString() ?? "";
                    var isNewValueEscape = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.新值是否转义)?.Value?.ToString();
                    if (isNewValueEscape == LanguageKey.True.ToString()) {
                        // The backslash sequences \r, \n and \t are turned into real control
                        // characters, so the new value can contain line breaks and tabs.
                        newValue = newValue.Replace("\\r", "\r");
                        newValue = newValue.Replace("\\n", "\n");
                        newValue = newValue.Replace("\\t", "\t");
                    }
                    // string.Replace swaps every occurrence by ordinal match: "a-b-c" with old
                    // value "-" and new value "+" gives "a+b+c".
                    result = original.Replace(oldValue, newValue);
                } else {
                    // With empty text or an empty old value, the original passes through
                    // unchanged, including null.
                    result = original;
                }
            }
            foreach (var item in OutputVariables) {
                switch (item.Type) {
                    case LanguageKey.替换结果:
                        item.Value = result;
                        break;
                }
            }
        }
    }
}
