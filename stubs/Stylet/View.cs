// Stand-in for Stylet's View.Model attached property: the part of the library the views use.
using System.Windows;
using System.Windows.Controls;

namespace Stylet
{
    /// <summary>
    /// {s:View.Model="{Binding X}"} on a content control shows the view model X in its view,
    /// found by name as the window manager finds a window's view.
    /// </summary>
    public static class View
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.RegisterAttached(
            "Model", typeof(object), typeof(View), new PropertyMetadata(null, OnModelChanged));

        public static object GetModel(DependencyObject obj)
        {
            return obj.GetValue(ModelProperty);
        }

        public static void SetModel(DependencyObject obj, object value)
        {
            obj.SetValue(ModelProperty, value);
        }

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is ContentControl control)
            {
                // A screen shown before keeps its view, so switching back does not build a new one.
                control.Content = e.NewValue == null ? null : (e.NewValue as Screen)?.View ?? WindowManager.CreateView(e.NewValue);
            }
        }
    }
}
