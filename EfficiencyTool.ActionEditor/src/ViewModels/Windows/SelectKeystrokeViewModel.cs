/*
 * Backs a dialog that composes a key combination from modifier flags and a list of key rows ending
 * with an empty placeholder row. A menu choice arrives either through SelectedCmd directly or as
 * an event-aggregator message published on the model's token. The constructor subscribes and
 * registers that token in a shared list, and ClosedCmd undoes both.
 */
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DataStructures;
using Stylet;
using System.Collections.Generic;
using System.Linq;

namespace EfficiencyTool.ActionEditor.ViewModels.Windows
{
    public class SelectKeystrokeViewModel : ViewModelBase, IHandle<Dictionary<string, object>>
    {
        /// <summary>
        /// With no data, a single placeholder row is created. Otherwise each stored key becomes a
        /// deletable row and the placeholder is appended after them.
        /// </summary>
        public SelectKeystrokeViewModel(SelectKeystrokeInfo data = null)
        {
            SelectKeystroke = new SelectKeystrokeModel();
            if (data == null)
            {
                //默认添加一行用于占位符显示
                SelectKeystroke.Keys.Add(new SelectKeystrokeKeyInfo() { });
            }
            else
            {
                SelectKeystroke.Ctrl = data.Ctrl;
                SelectKeystroke.Shift = data.Shift;
                SelectKeystroke.Alt = data.Alt;
                SelectKeystroke.Win = data.Win;
                var keys = new List<SelectKeystrokeKeyInfo>();
                foreach (var item in data.Keys)
                {
                    var key = new SelectKeystrokeKeyInfo();
                    key.Header = item;
                    key.IsCanDelete = true;
                    keys.Add(key);
                }
                // Existing keys are added first, followed by one empty row for the placeholder.
                if (keys.Count > 0)
                {
                    SelectKeystroke.Keys.AddRange(keys);
                }
                SelectKeystroke.Keys.Add(new SelectKeystrokeKeyInfo() { });
            }
            //订阅下发的事件
            EventAggregator.Subscribe(this, SelectKeystroke.EventAggregatorToken);
            EventAggregatorToken.SelectKeystrokeViewModelTokens.Add(SelectKeystroke.EventAggregatorToken);
        }

        private SelectKeystrokeModel _selectKeystroke;

        /// <summary>
        /// 获取或设置 SelectKeystroke
        /// </summary>
        public SelectKeystrokeModel SelectKeystroke
        {
            get { return _selectKeystroke; }
            set
            {
                if (Equals(_selectKeystroke, value))
                {
                    return;
                }
                _selectKeystroke = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 按键菜单选择项
        /// </summary>
        /// <param name="item"></param>
        public void SelectedCmd(SelectKeystrokeMenuInfo item)
        {
            // Rows are matched by Id, and an unknown Id does nothing. The matched row takes the
            // chosen header and becomes deletable, then a fresh placeholder is appended so another
            // key can be picked.
            var row = SelectKeystroke.Keys.FirstOrDefault(x => x.Id == item.Id);
            if (row == null)
            {
                return;
            }
            //把默认Header替换成选中的item
            row.Header = item.Header;
            row.IsCanDelete = true;
            //添加默认一行用于占位符显示
            SelectKeystroke.Keys.Add(new SelectKeystrokeKeyInfo() { });
        }

        /// <summary>
        /// 删除当前按键组合列表项
        /// </summary>
        /// <param name="item"></param>
        public void DeleteCmd(SelectKeystrokeKeyInfo item)
        {
            SelectKeystroke.Keys.Remove(item);
        }

        public void SaveCmd()
        {
            Close(true);
        }

        public void CancelCmd()
        {
            Close(false);
        }

        //此处比较特殊！
        public override void ClosedCmd()
        {
            base.ClosedCmd();
            // Both steps run on close. Otherwise the closed instance would stay subscribed and its
            // token would stay in the shared list.
            EventAggregator.Unsubscribe(this, SelectKeystroke.EventAggregatorToken);
            EventAggregatorToken.SelectKeystrokeViewModelTokens.Remove(SelectKeystroke.EventAggregatorToken);
        }

        public void Handle(Dictionary<string, object> message)
        {
            // Only the key named after SelectedCmd is acted on, with its value cast to
            // SelectKeystrokeMenuInfo. Other keys are ignored, and a value of another type throws
            // an InvalidCastException.
            foreach (var item in message)
            {
                var key = item.Key;
                switch (key)
                {
                    case nameof(SelectedCmd):
                        SelectedCmd((SelectKeystrokeMenuInfo)item.Value);
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
