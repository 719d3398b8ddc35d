using System.Windows;
using System.Windows.Controls;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.ActionEditor.TemplateSelectors
{
    public class CombinationActionEditorStyleSelector : StyleSelector
    {
        public System.Windows.Style ActionTemplate { get; set; }
        public System.Windows.Style AtionStepTemplate { get; set; }
        public System.Windows.Style IfElseTemplate { get; set; }

        /// <summary>
        /// IfElse rows and those of the other steps that hold steps get their own styles; every
        /// other action type, and any item of a different class, gets ActionTemplate.
        /// </summary>
        public override Style SelectStyle(object item, DependencyObject container)
        {
            if (item is CombinationActionAtomicOperationInfo data)
            {
                if (Equals(ActionType.IfElse, data.ActionType))
                {
                    return IfElseTemplate;
                }
                else if (Equals(ActionType.GroupBase, data.ActionType) || data.IsContainer)
                {
                    return AtionStepTemplate;
                }
                else
                {
                    return ActionTemplate;
                }
            }
            else
            {
                return ActionTemplate;
            }
        }
    }
}
