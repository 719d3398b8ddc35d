/*
 * Declares a notifying model that adds no members to NotifyPropertyChanged.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    public class AtomicOperationModel : NotifyPropertyChanged
    {
    }
}
