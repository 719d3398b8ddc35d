/*
 * Builds one text from a composite format string and up to five argument inputs, then writes it to
 * every result output.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 组合为文本
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    public class CombineIntoTextAction : ActionBase
    {
        /// <summary>
        /// 动作类型
        /// </summary>
        public override ActionType ActionType => ActionType.CombineIntoText;

        /// <summary>
        /// 开始执行动作
        /// </summary>
        public override void Excute()
        {
            #region 主程序

            var format = ExpressionUtil.GetValue(InputVariables, LanguageKey.format, Id, VariableValueType.String, false)?.ToString();
            // Returning here skips the output loop, so result outputs keep their previous values
            // when no format is given.
            if (string.IsNullOrEmpty(format)) return;
            var arguments0 = ExpressionUtil.GetValue(InputVariables, LanguageKey.argument0, Id);
            var arguments1 = ExpressionUtil.GetValue(InputVariables, LanguageKey.argument1, Id);
            var arguments2 = ExpressionUtil.GetValue(InputVariables, LanguageKey.argument2, Id);
            var arguments3 = ExpressionUtil.GetValue(InputVariables, LanguageKey.argument3, Id);
            var arguments4 = ExpressionUtil.GetValue(InputVariables, LanguageKey.argument4, Id);
            // Placeholders {0} to {4} map to argument0 to argument4, so "{0}-{1}" with 3 and "a"
            // gives "3-a". Null arguments format as empty text. A placeholder above {4} or
            // unbalanced braces throws FormatException, and nothing here catches it.
            var result = string.Format(format, arguments0, arguments1, arguments2, arguments3, arguments4);

            foreach (var outputItem in OutputVariables)
            {
                switch (outputItem.Type)
                {
                    case LanguageKey.result:
                        outputItem.Value = result;
                        break;
                }
            }

            #endregion 主程序
        }
    }
}
