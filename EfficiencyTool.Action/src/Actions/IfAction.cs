/*
 * Runs the child steps tagged with conditionOk only when the step's condition input evaluates to
 * true. Otherwise, nothing runs.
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
    /// if判断
    /// </summary>
    public class IfAction : AtionStepBase
    {
        /// <summary>
        /// 执行类型
        /// </summary>
        public override ActionType ActionType { get { return ActionType.If; } }
        public override void Excute()
        {
            // The condition must resolve to a bool that is true; false, null or a value of another
            // type skips the branch without error.
            if (ExpressionUtil.GetValue(InputVariables, LanguageKey.conditionOk, Id, VariableValueType.Bool) is bool isOk && isOk)
            {
                //运行此判断内的动作
                var atSteps = AtionSteps.Where(x => x.VariableType == LanguageKey.conditionOk).ToList();
                Excute(atSteps);
            }
           
        }
    }
}
