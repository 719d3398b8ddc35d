using System.Windows;
using System.Windows.Input;
using EfficiencyTool.Models.Windows;

namespace EfficiencyTool.Views.Windows
{
    public partial class ActionLibraryView : Window
    {
        private Point _dragStart;

        public ActionLibraryView()
        {
            InitializeComponent();
        }

        private void List_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Stored in the preview stage so the start point is known before the list handles the
            // click.
            _dragStart = e.GetPosition(this);
        }

        /// <summary>
        /// Dragging an action out of the list hands its ActionLibraryInfo to the drop target.
        /// </summary>
        private void List_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            var moved = e.GetPosition(this) - _dragStart;
            // A drag begins only while the left button is held and once movement passes the system
            // threshold on either axis.
            if (e.LeftButton != MouseButtonState.Pressed
                || (System.Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                    && System.Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance))
            {
                return;
            }
            if ((e.OriginalSource as FrameworkElement)?.DataContext is ActionLibraryInfo item)
            {
                DragDrop.DoDragDrop(this, item, DragDropEffects.Move);
            }
        }
    }
}
