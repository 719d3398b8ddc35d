/*
 * Carries the data for a message box that shows Markdown content: text, button choice, icon,
 * title, whether it stays on top, and width. Each notifying setter ignores an equal value;
 * otherwise it stores the new one and calls OnPropertyChanged with the property name. Title is a
 * plain auto-property, so changing it after binding raises no notification.
 */
using System.Windows;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.Action.Models.Windows
{
    public class MarkDownMessageBoxModel : NotifyPropertyChanged
    {
        /// <summary>
        /// 信息
        /// </summary>
        private string _content;
        public string Content
        {
            get => _content;
            set
            {
                if (string.Equals(_content, value, System.StringComparison.Ordinal)) return;
                _content = value;
                OnPropertyChanged(nameof(Content));
            }
        }

        /// <summary>
        /// 按钮
        /// </summary>
        private LanguageKey _button;
        /// <summary>
        /// The button is chosen by a LanguageKey member compared with ==, so reassigning the same
        /// member is ignored.
        /// </summary>
        public LanguageKey Button
        {
            get => _button;
            set
            {
                if (_button == value) return;
                _button = value;
                OnPropertyChanged(nameof(Button));
            }
        }

        /// <summary>
        /// 图标
        /// </summary>
        private string _icon;
        public string Icon
        {
            get => _icon;
            set
            {
                if (string.Equals(_icon, value, System.StringComparison.Ordinal)) return;
                _icon = value;
                OnPropertyChanged(nameof(Icon));
            }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 前端展示
        /// </summary>
        private bool _topmost;
        public bool Topmost
        {
            get => _topmost;
            set
            {
                if (_topmost == value) return;
                _topmost = value;
                OnPropertyChanged(nameof(Topmost));
            }
        }

        /// <summary>
        /// 宽度
        /// </summary>
        private double _width;
        /// <summary>
        /// Width starts at 0 because the field has no initializer. The value is stored as given,
        /// without range checks.
        /// </summary>
        public double Width
        {
            get => _width;
            set
            {
                if (_width == value) return;
                _width = value;
                OnPropertyChanged(nameof(Width));
            }
        }
    }
}
