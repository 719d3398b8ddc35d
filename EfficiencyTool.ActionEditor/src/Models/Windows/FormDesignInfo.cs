/*
 * Reuses FillOutFormInfo unchanged under this namespace's own type name.
 */
using EfficiencyTool.Action.Models.Windows;
using EfficiencyTool.Common.Extends;
using Stylet;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    public class FormDesignInfo : FillOutFormInfo
    {
    }
}
