using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using EfficiencyTool.Models.Windows;
using EfficiencyTool.ViewModels.Windows;

namespace EfficiencyTool.Views.Windows
{
    public partial class MainWindowView : Window
    {
        /// <summary>
        /// Where the left button went down, in window coordinates. The move handler measures the
        /// drag distance from this point.
        /// </summary>
        private Point _dragStart;

        public MainWindowView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A line of a slot's menu goes to the panel's ActionMenuCmd.
        /// </summary>
        private void SlotMenu_Click(object sender, RoutedEventArgs e)
        {
            // OriginalSource is the clicked menu line, and its DataContext is the item. Anything
            // else clicked, or a window DataContext that is not MainWindowViewModel, does nothing.
            if ((e.OriginalSource as FrameworkElement)?.DataContext is MainActionContextMenuInfo item)
            {
                (DataContext as MainWindowViewModel)?.ActionMenuCmd(item);
            }
        }

        private void Slot_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragStart = e.GetPosition(this);
        }

        /// <summary>
        /// Dragging a slot carries its action to the slot it is dropped on.
        /// </summary>
        private void Slot_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only when the press has moved past the system minimum on either axis.
            // Below that, a press stays a click.
            var moved = e.GetPosition(this) - _dragStart;
            if (e.LeftButton != MouseButtonState.Pressed
                || (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                    && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance))
            {
                return;
            }
            // sender is the slot the handler is attached to, and the cast throws on anything else.
            // DoDragDrop blocks until the drop ends. The dragged data is the slot's DataContext.
            var slot = (FrameworkElement)sender;
            System.Windows.DragDrop.DoDragDrop(slot, slot.DataContext, DragDropEffects.Move);
        }

        private void Slot_DragOver(object sender, DragEventArgs e)
        {
            var info = DropInfoFor(sender, e, out var target);
            target?.DragOver(info);
            // With no drop target the cursor shows no drop. Otherwise it shows the effect the
            // target set on info, or none if it set none.
            e.Effects = target == null ? DragDropEffects.None : (DragDropEffects)(info.Effects ?? DragDropEffects.None);
            e.Handled = true;
        }

        private void Slot_Drop(object sender, DragEventArgs e)
        {
            var info = DropInfoFor(sender, e, out var target);
            target?.Drop(info);
            e.Handled = true;
        }

        /// <summary>
        /// The dragged object and the slot under the cursor, for the nearest drop target up the
        /// tree (the page the slot is on).
        /// </summary>
        private static GongSolutions.Wpf.DragDrop.DropInfo DropInfoFor(object sender, DragEventArgs e,
            out GongSolutions.Wpf.DragDrop.IDropTarget target)
        {
            var slot = (FrameworkElement)sender;
            // Only the first format offered is read. With no formats, the dragged data is null.
            var format = e.Data.GetFormats().FirstOrDefault();
            var data = format == null ? null : e.Data.GetData(format);
            target = null;
            // Walks up the visual tree from the slot itself and stops at the first element whose
            // DataContext is a drop target. If none is found, target stays null.
            for (DependencyObject node = slot; node != null && target == null; node = VisualTreeHelper.GetParent(node))
            {
                target = (node as FrameworkElement)?.DataContext as GongSolutions.Wpf.DragDrop.IDropTarget;
            }
            return new GongSolutions.Wpf.DragDrop.DropInfo(data, slot.DataContext);
        }
    }
}
