/*
 * Holds a piece of text and whether its window stays on top. Both setters skip equal values;
 * otherwise they store the value and call OnPropertyChanged with the property name. Text is
 * compared ordinally, so a change of letter case alone notifies.
 */
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Action.Models.Windows
{
    public class TextModel : NotifyPropertyChanged
    {
        /// <summary>
        /// 文本
        /// </summary>
        private string _text;
        public string Text
        {
            get => _text;
            set
            {
                if (string.Equals(_text, value, System.StringComparison.Ordinal)) return;
                _text = value;
                OnPropertyChanged(nameof(Text));
            }
        }

        /// <summary>
        /// 置顶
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
    }
}
