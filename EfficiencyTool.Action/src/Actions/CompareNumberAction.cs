/*
 * Compares two numeric inputs with the operator named by the type input and writes the boolean
 * outcome to every comparison_result output.
 */
using System.Linq;

using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 比较数字
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    public class CompareNumberAction : ActionBase
    {
        /// <summary>
        /// 动作类型
        /// </summary>
        public override ActionType ActionType => ActionType.CompareNumber;

        /// <summary>
        /// 开始执行动作
        /// </summary>
        public override void Excute()
        {
            #region 主程序

            // FirstOrDefault gives null when there is no type input, so the .Value access then
            // throws NullReferenceException instead of falling back to a default.
            var compareType = InputVariables.FirstOrDefault(x => LanguageKey.type == x.Type).Value.ToEnum<LanguageKey>();
            var variableValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.variable, Id, VariableValueType.Double, false).TryDouble(-1);
            var val = ExpressionUtil.GetValue(InputVariables, LanguageKey.val, Id, VariableValueType.Double, false).TryDouble(-1);
            bool result = false;

            // A type that matches none of the five cases leaves result false.
            switch (compareType)
            {
                case LanguageKey.major_than:
                    result = (variableValue > val);
                    break;

                case LanguageKey.not_less_than:
                    result = (variableValue >= val);
                    break;

                case LanguageKey.equal_to:
                    // This is exact double equality, so 0.1 + 0.2 compared with 0.3 is false. A
                    // NaN operand makes every case here false.
                    result = (variableValue == val);
                    break;

                case LanguageKey.lessthan:
                    result = (variableValue < val);
                    break;

                case LanguageKey.not_more_than:
                    result = (variableValue <= val);
                    break;
            }

            // Every comparison_result output receives the same value, and outputs of other types
            // are left untouched.
            foreach (var outputItem in OutputVariables.Where(outputItem => LanguageKey.comparison_result == outputItem.Type))
                outputItem.Value = result;

            #endregion 主程序
        }
    }
}
