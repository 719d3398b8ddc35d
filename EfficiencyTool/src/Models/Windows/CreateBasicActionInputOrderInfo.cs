/*
 * Holds one entry of an input sequence, a simulated-key type paired with its text content, as a
 * bindable object whose setters call OnPropertyChanged only when the new value differs from the
 * stored one.
 */
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;

namespace EfficiencyTool.Models.Windows
{
    public class CreateBasicActionInputOrderInfo : NotifyPropertyChanged
    {
        private SimulateKeysType _type;

        /// <summary>
        /// 类型
        /// </summary>
        public SimulateKeysType Type
        {
            get => _type;
            set
            {
                // Enum values compare by their underlying value, so reassigning the current type
                // does not notify.
                if (_type != value)
                {
                    _type = value;
                    OnPropertyChanged();
                }
            }
        }

        private string _content;

        /// <summary>
        /// 内容
        /// </summary>
        public string Content
        {
            get => _content;
            set
            {
                // Ordinal check, so an edit that changes only letter case still counts as a
                // change.
                if (!string.Equals(_content, value, System.StringComparison.Ordinal))
                {
                    _content = value;
                    OnPropertyChanged();
                }
            }
        }
    }
}
