using System.Linq;
using System.Windows;

namespace EfficiencyTool.Common.Extends
{
    /// <summary>
    /// Closes the windows that give way to the action panel: those marked with
    /// ClosingHelper.CloseWithPanel="True".
    /// </summary>
    public static class ClosingHelper
    {
        public static readonly DependencyProperty CloseWithPanelProperty =
            DependencyProperty.RegisterAttached("CloseWithPanel", typeof(bool), typeof(ClosingHelper), new PropertyMetadata(false));

        public static bool GetCloseWithPanel(DependencyObject element) => (bool)element.GetValue(CloseWithPanelProperty);

        public static void SetCloseWithPanel(DependencyObject element, bool value) => element.SetValue(CloseWithPanelProperty, value);

        public static void CloseWindow()
        {
            // With no current Application there are no windows to close.
            if (Application.Current == null)
            {
                return;
            }
            // ToList copies the windows first, because closing one removes it from
            // Application.Current.Windows while that collection is being enumerated.
            foreach (var window in Application.Current.Windows.OfType<Window>().Where(GetCloseWithPanel).ToList())
            {
                window.Close();
            }
        }
    }
}
