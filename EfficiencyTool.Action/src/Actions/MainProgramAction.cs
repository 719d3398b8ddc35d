using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Models.Variables;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// The root of a stored action: runs its steps in order under the run id, then ends the run
    /// (its variables are dropped and the action's cache is saved), whether the steps finished or
    /// threw. F8 (GlobalVariable.IsClickF8) stops the runs under way; a run started after it runs.
    /// </summary>
    public class MainProgramAction : AtionStepBase
    {
        public override void Excute()
        {
            GlobalVariable.IsClickF8 = false;
            try
            {
                base.Excute();
            }
            finally
            {
                GlobalVariable.BreakActions.RemoveAll(x => x == Id);
                GlobalVariable.ContinueActions.RemoveAll(x => x == Id);
                GlobalVariable.TryRemove(Id);
            }
        }
    }
}
