/*
 * Chooses the DataTemplate for a form field by looking up a resource named after its InputModel.
 * For any other item, it falls back to a resource keyed "ErrorType".
 */
using System.Windows;
using System.Windows.Controls;
using EfficiencyTool.Action.Models.Windows;

namespace EfficiencyTool.Action.TemplateSelectors
{
    public class FillOutFormDataTemplateSelector: DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The container is expected to be a FrameworkElement, since both lookups below call
            // FindResource on it. FindResource throws when no resource with the key exists.
            var element = container as FrameworkElement;
            if (item is FillOutFormInfo fillOutFormInfo)
            {
                return element.FindResource(fillOutFormInfo.InputModel.ToString()) as DataTemplate;
            }

            return element.FindResource("ErrorType") as DataTemplate; ;
        }
    }
}
