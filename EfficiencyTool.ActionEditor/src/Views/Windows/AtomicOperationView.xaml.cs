using System.Windows;
using System.Windows.Controls;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.ActionEditor.ViewModels.Windows;

namespace EfficiencyTool.ActionEditor.Views.Windows
{
    public partial class AtomicOperationView : Window
    {
        public AtomicOperationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A list box's selection can't be bound, so a multiple select field shows its
        /// SelectedItems when loaded and gets them back on each change.
        /// </summary>
        private void MultipleSelect_Loaded(object sender, RoutedEventArgs e)
        {
            var list = (ListBox)sender;
            foreach (var item in ((AtomicOperationInfo)list.DataContext).SelectedItems)
            {
                list.SelectedItems.Add(item);
            }
        }

        private void MultipleSelect_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var list = (ListBox)sender;
            var field = (AtomicOperationInfo)list.DataContext;
            if (!list.IsLoaded)
            {
                return;
            }
            field.SelectedItems.Clear();
            foreach (AtomicOperationItemInfo item in list.SelectedItems)
            {
                field.SelectedItems.Add(item);
            }
            ((AtomicOperationViewModel)DataContext).MultipleSelectChangedCmd(field);
        }
    }
}
