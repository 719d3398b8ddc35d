using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Models.Variables;
using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 继续动作
    /// </summary>
    // ReSharper disable once UnusedMember.Global
    public class ContinueAction : ActionBase
    {
        /// <summary>
        /// 动作类型
        /// </summary>
        public override ActionType ActionType => ActionType.Continue;

        /// <summary>
        /// 执行动作
        /// </summary>
        public override void Excute()
        {
            // This step only records its Id; the loop runner reads ContinueActions to skip ahead
            // to the next pass.
            GlobalVariable.ContinueActions.Add(Id);
        }
    }
}
