/*
 * Chooses a DataTemplate by resource key, using the name of an AtomicOperationInfo's TemplateType,
 * or "ErrorType" for any other item.
 */
using System.Windows;
using System.Windows.Controls;
using EfficiencyTool.ActionEditor.Models.Windows;

namespace EfficiencyTool.ActionEditor.TemplateSelectors
{
    public class AtomicOperationDataTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;

            if (item is AtomicOperationInfo data)
            {
                // FindResource searches from the container upward and throws when no resource with
                // that key exists.
                return element.FindResource(data.TemplateType.ToString()) as DataTemplate;
            }
            else
            {
                return element.FindResource("ErrorType") as DataTemplate;
            }
        }
    }
}
