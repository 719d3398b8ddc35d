/*
 * Declares the action type for getting the selected file or folder and adds no behaviour of its
 * own.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Action.Actions
{
    public class GetSelectedFileOrFolderAction : ActionBase
    {
        public override ActionType ActionType => ActionType.GetSelectedFileOrFolder;
    }
}
