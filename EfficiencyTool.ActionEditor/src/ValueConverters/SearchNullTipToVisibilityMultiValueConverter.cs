/*
 * Shows an element only when the first bound value turns into a non-empty string and the second
 * bound value is boolean true. Any other case collapses the element.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace EfficiencyTool.ActionEditor.ValueConverters
{
    public class SearchNullTipToVisibilityMultiValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                if (string.IsNullOrEmpty(values[0]?.ToString()) || !((bool)values[1]))
                {
                    return Visibility.Collapsed;
                }
                else
                {
                    return Visibility.Visible;
                }
            }
            catch
            {
                // Any exception collapses the element. For example, fewer than two values or a
                // second value that is not a bool would throw here.
                return Visibility.Collapsed;
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
