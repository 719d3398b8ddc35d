using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.ActionEditor.ViewModels.Windows;
using EfficiencyTool.Common.Enums;
using GongSolutions.Wpf.DragDrop;

namespace EfficiencyTool.ActionEditor.Views.Windows
{
    public partial class CombinationActionEditorView : Window
    {
        private Point _dragStart;

        public CombinationActionEditorView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A step type picked from the Add menu of a row that holds steps is added into that row,
        /// in the branch the menu's Tag names.
        /// </summary>
        private void AddInto_Click(object sender, RoutedEventArgs e)
        {
            var menu = (MenuItem)sender;
            if (e.OriginalSource != menu && (e.OriginalSource as MenuItem)?.DataContext is CombinationActionAtomicOperationInfo type)
            {
                ((CombinationActionEditorViewModel)DataContext).AddCmd(type.ActionType, (CombinationActionAtomicOperationInfo)menu.DataContext, (LanguageKey)menu.Tag);
            }
        }

        private void Steps_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragStart = e.GetPosition(this);
        }

        /// <summary>
        /// Dragging a row (the innermost under the mouse) carries its step to the row it is dropped on.
        /// </summary>
        private void Steps_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            var moved = e.GetPosition(this) - _dragStart;
            var row = RowOf(e.OriginalSource);
            if (e.LeftButton != MouseButtonState.Pressed || row == null
                || (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance
                    && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance))
            {
                return;
            }
            DragDrop.DoDragDrop(row, row.DataContext, DragDropEffects.Move);
        }

        /// <summary>
        /// Each row is a drop target: the step dragged over it and dropped on it is handed to it.
        /// </summary>
        private void Steps_DragOver(object sender, DragEventArgs e)
        {
            var info = DropInfoFor(e, out var row);
            row?.DragOver(info);
            e.Effects = (DragDropEffects)(info?.Effects ?? DragDropEffects.None);
            e.Handled = true;
        }

        private void Steps_Drop(object sender, DragEventArgs e)
        {
            var info = DropInfoFor(e, out var row);
            row?.Drop(info);
            e.Handled = true;
        }

        private static DropInfo DropInfoFor(DragEventArgs e, out CombinationActionAtomicOperationInfo row)
        {
            row = RowOf(e.OriginalSource)?.DataContext as CombinationActionAtomicOperationInfo;
            return row == null ? null : new DropInfo(e.Data.GetData(typeof(CombinationActionAtomicOperationInfo)), row);
        }

        private static ListBoxItem RowOf(object element)
        {
            var node = element as DependencyObject;
            while (node != null && !(node is ListBoxItem))
            {
                node = node is Visual ? VisualTreeHelper.GetParent(node) : LogicalTreeHelper.GetParent(node);
            }
            return (ListBoxItem)node;
        }
    }
}
