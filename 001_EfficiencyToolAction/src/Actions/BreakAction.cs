using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Models.Variables;
using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.Action.Actions
{
    public class BreakAction : ActionBase
    {
        public override ActionType ActionType => ActionType.Break;
        public override void Excute()
        {
            // Marks this run id as broken; the enclosing block stops after this step, as
            // AtionStepBase removes the flag when it sees it.
            GlobalVariable.BreakActions.Add(Id);
        }
    }
}
