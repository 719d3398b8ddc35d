/*
 * Binds the selected-text action type to an action with no behaviour beyond its base.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.Action.Actions
{
    public class GetSelectedTextAction : ActionBase
    {
        public override ActionType ActionType => ActionType.GetSelectedText;
    }
}
