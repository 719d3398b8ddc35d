/*
 * Converts a window state into an outer margin. Normal gives zero thickness, any other WindowState
 * such as Maximized gives a uniform 5, and a value that is not a WindowState gives zero.
 * ConvertBack passes its input through unchanged.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Shell;

namespace EfficiencyTool.ActionEditor.ValueConverters
{
    public class WindowStateToMarginConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is WindowState state)
            {
                if (Equals(WindowState.Normal, state))
                {
                    return new Thickness(0);
                }
                else
                {
                    return new Thickness(5);
                }
            }
            return new Thickness(0);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
