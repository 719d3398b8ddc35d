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
            // Marks this run id as broken; the blocks up to the enclosing loop stop after this
            // step, and the loop removes the flag.
            GlobalVariable.BreakActions.Add(Id);
        }
    }
}
