/*
 * Lists the two styles for showing a user selection: cards or a list box.
 */
namespace EfficiencyTool.Action.Models.Windows
{
    public enum UserSelectionStyle : int
    {
        Card = 0,
        ListBox = 1,
    }
}
