/*
 * Splits an input text by a separator into a list of strings, evaluates each piece as an
 * expression, and stores the list in the Rtn output. The text and the evaluated separator both
 * pass through CommonUtil.ToEnSymbol before splitting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Models.Variables;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Utils;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 拆分文本为列表动作
    /// </summary>
    public class SplitTextIntoListAction : ActionBase
    {
        public override ActionType ActionType => ActionType.SplitTextIntoList;

        public override void Excute()
        {
            string text = CommonUtil.ToEnSymbol(InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.Text))?.Value?.ToString());
            string separator = CommonUtil.ToEnSymbol(ExpressionUtil.GetValue(InputVariables, LanguageKey.Separator, Id, VariableValueType.String)?.ToString());
            // An empty evaluated separator falls back to the raw input value, which does not pass
            // through ToEnSymbol.
            if (string.IsNullOrEmpty(separator))
                separator = InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.Separator))?.Value?.ToString();
            // The step editor has no escape switch: a step without one splits the text as it is.
            var needEscape = (bool)(InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.Escape))?.Value ?? false);
            // Unlike Escape, this value is cast with no default, so the step must carry a
            // SkipEmpty input.
            var skipEmpty = (bool)InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.SkipEmpty)).Value;
            if (needEscape)
            {
                // Turns the typed two-character sequences backslash-r, backslash-n and backslash-t
                // into the control characters they name before splitting.
                text = text.Replace("\\r", "\r");
                text = text.Replace("\\n", "\n");
                text = text.Replace("\\t", "\t");
            }
            var result = new List<string>();
            // With the separator "," the text "a,,b" gives ["a","","b"], or ["a","b"] when
            // SkipEmpty is set.
            var arr = text.Split(new string[] { separator }, skipEmpty ? StringSplitOptions.RemoveEmptyEntries : StringSplitOptions.None);
            foreach (var item in arr)
            {
                // Each piece is evaluated as a string expression under this step's Id before it is
                // stored.
                result.Add(ExpressionUtil.GetValue(Id, item,  VariableValueType.String)?.ToString());
            }
            foreach (var item in OutputVariables)
            {
                switch (item.Type)
                {
                    // Only outputs of type Rtn receive the list; any other outputs are left as
                    // they are.
                    case LanguageKey.Rtn:
                        item.Value = result;
                        break;

                }
            }
        }
    }
}
