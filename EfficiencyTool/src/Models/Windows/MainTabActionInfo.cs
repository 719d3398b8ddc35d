/*
 * Represents one tab of main-window actions and acts as a GongSolutions drag-and-drop target for
 * its Actions collection. DragOver only marks the hovered item for a move. Drop does no reordering
 * itself: it wraps the drop info in a dictionary under the key "Drop" and publishes it through the
 * event aggregator with the main-window view-model token. Handling of the drop is left to
 * whichever subscriber listens on that token.
 */
using System.Collections.Generic;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Constants;
using GongSolutions.Wpf.DragDrop;
using Stylet;

namespace EfficiencyTool.Models.Windows
{
    public class MainTabActionInfo : NotifyPropertyChanged, IDropTarget
    {
        private bool isSelected;
        private BindableCollection<MainActionInfo> actions;

        /// <summary>
        /// 标签栏是否被选中
        /// </summary>
        public bool IsSelected
        {
            get => isSelected;
            set
            {
                if (isSelected == value)
                {
                    return;
                }

                isSelected = value;
                OnPropertyChanged(nameof(IsSelected));
            }
        }

        /// <summary>
        /// 标签的按钮集合
        /// </summary>
        public BindableCollection<MainActionInfo> Actions
        {
            get => actions;
            set
            {
                if (Equals(actions, value))
                {
                    return;
                }

                actions = value;
                OnPropertyChanged(nameof(Actions));
            }
        }

        public void DragOver(IDropInfo dropInfo)
        {
            // A drag needs both dragged data and an item under the pointer. Hovering over empty
            // space, or dragging with no data, returns without setting an adorner or an effect.
            if (dropInfo.Data is null || dropInfo.TargetItem is null)
            {
                return;
            }

            dropInfo.DropTargetAdorner = DropTargetAdorners.Highlight;
            dropInfo.Effects = System.Windows.DragDropEffects.Move;
        }

        public void Drop(IDropInfo dropInfo)
        {
            var dictionary = new Dictionary<string, object>
            {
                {"Drop", dropInfo }
            };
            ViewModelBase.EventAggregator.Publish(dictionary, EventAggregatorToken.MainWindowViewModelToken);
        }

        public MainTabActionInfo()
        {
            actions = new BindableCollection<MainActionInfo>();
        }
    }
}
