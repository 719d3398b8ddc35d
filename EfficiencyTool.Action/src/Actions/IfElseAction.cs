/*
 * Runs exactly one of two groups of child steps, chosen by whether the condition input evaluates
 * to true.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Enums;
using EfficiencyTool.Action.Interfaces;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using System.Linq;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// if判断 否则
    /// </summary>
    public class IfElseAction : AtionStepBase
    {
        /// <summary>
        /// 执行类型
        /// </summary>
        public override ActionType ActionType { get { return ActionType.IfElse; } }
        public override void Excute()
        {
            // Any result that is not a bool true, including null, counts as false and selects the
            // else group.
            if (ExpressionUtil.GetValue(InputVariables, LanguageKey.conditionOk, Id, VariableValueType.Bool) is bool isOk && isOk)
            {
                //运行此判断内的动作
                var atSteps = AtionSteps.Where(x => x.VariableType == LanguageKey.conditionOk).ToList();
                Excute(atSteps);
            }
            else
            {
                //运行此判断外的动作
                var elseSteps = AtionSteps.Where(x => x.VariableType != LanguageKey.conditionOk).ToList();
                // The else group is every child step not tagged conditionOk, so steps with any
                // other tag, or no tag, run here.
                Excute(elseSteps);
            }

        }
    }
}
