/*
 * Compares two texts using the method named by the type input and writes the boolean to every
 * output variable. A missing type input or a null text returns early without touching any output.
 * The ignore-case option lowercases both texts before any comparison.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;

using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.Action.Actions
{
    // ReSharper disable UnusedMember.Global
    public class CompareTextAction : ActionBase
    {
        public override ActionType ActionType => ActionType.CompareText;

        public override void Excute()
        {
            var compareTextMethodVar = InputVariables.FirstOrDefault(x => LanguageKey.type == x.Type);
            if (compareTextMethodVar == null) return;
            var aText = ExpressionUtil.GetValue(InputVariables, LanguageKey.fisrt_text, Id, VariableValueType.String, false)?.ToString();
            if (aText == null) return;
            var bText = ExpressionUtil.GetValue(InputVariables, LanguageKey.second_text, Id, VariableValueType.String, false)?.ToString();
            if (bText == null) return;
            var bIgnoreCaseVar = "True" == InputVariables.FirstOrDefault(x => LanguageKey.igonre_case == x.Type)?.Value?.ToString();
            // ToLower uses the current culture. In regex mode it also lowercases the pattern,
            // which turns escapes such as \W into \w.
            if (bIgnoreCaseVar) { aText = aText.ToLower(); bText = bText.ToLower(); }
            // Enum.Parse throws ArgumentException for a name that is not in LanguageKey, and
            // nothing here catches it.
            var compareTextMethodType = (LanguageKey)Enum.Parse(typeof(LanguageKey), compareTextMethodVar.Value.ToString());
            bool result = false;
            switch (compareTextMethodType)
            {
                //每个字母必须对应
                case LanguageKey.equal_to:
                    result = aText == bText;
                    break;

                case LanguageKey.contains:
                    // An empty bText is contained in any text, so the result is true.
                    result = aText.Contains(bText);
                    break;

                //从左边开始的连续字母对应
                case LanguageKey.include_header:
                    // IndexOf(string) compares with the current culture, unlike the ordinal
                    // EndsWith below. An empty bText yields index 0, so the result is true.
                    result = 0 == aText.IndexOf(bText);
                    break;

                //右起连续字母对应
                case LanguageKey.include_suffix:
                    result = aText.EndsWith(bText, StringComparison.Ordinal);
                    break;

                case LanguageKey.regex:
                    // bText is the pattern and aText the input. An invalid pattern throws
                    // ArgumentException. Without anchors, a match anywhere in aText counts.
                    Regex reg = new Regex(bText);
                    result = reg.IsMatch(aText);
                    break;

                //aText长度较长
                case LanguageKey.major_than:
                    // Only lengths are compared: "abc" against "de" gives true.
                    result = aText.Length > bText.Length;
                    break;

                //bText长度较长
                case LanguageKey.lessthan:
                    result = aText.Length < bText.Length;
                    break;
            }

            // Every output variable is set, whatever its Type.
            OutputVariables.ForEach(x => x.Value = result);
        }
    }
}
