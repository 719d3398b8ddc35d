/*
 * Describes one selectable entry of an operation field: an id, an optional variable value type, a
 * name, a label and a button style. Icon is not stored; it is recomputed from ValueType and Id on
 * every read through ImageUtil.VariableValueTypeToImage. Because of that, the Id and ValueType
 * setters also raise a notification for Icon so bound views read it again. Name, Label and
 * ButtonItemType notify only themselves.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Enums;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    public class AtomicOperationItemInfo : NotifyPropertyChanged
    {
        private string _id;
        
        /// <summary>
        /// ID
        /// </summary>
        public string Id
        {
            get => _id;
            set
            {
                if (string.Equals(_id, value)) return;
                _id = value;
                // Icon is notified before Id, but _id is already stored at this point, so a
                // listener reading Icon sees the new id.
                OnPropertyChanged(nameof(Icon));
                OnPropertyChanged(nameof(Id));
            }
        }

        private VariableValueType? _valueType;
        
        /// <summary>
        /// 变量类型
        /// </summary>
        public VariableValueType? ValueType
        {
            get => _valueType;
            set
            {
                // The nullable enum is boxed for object.Equals: two nulls or the same enum value
                // count as equal and return early, while null against any value counts as a
                // change.
                if (Equals(_valueType, value)) return;
                _valueType = value;
                OnPropertyChanged(nameof(Icon));
                OnPropertyChanged(nameof(ValueType));
            }
        }

        private string _name;
        
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value)) return;
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        private string _label;
        
        /// <summary>
        /// 标题
        /// </summary>
        public string Label
        {
            get => _label;
            set
            {
                if (string.Equals(_label, value)) return;
                _label = value;
                OnPropertyChanged(nameof(Label));
            }
        }

        /// <summary>
        /// 图标
        /// </summary>
        public string Icon => ImageUtil.VariableValueTypeToImage(ValueType, Id);
        
        /// <summary>
        /// Changing the button style does not affect Icon, so only ButtonItemType is notified.
        /// </summary>
        private ButtonGroupItemStyleSelectorType _buttonItemType;
        
        /// <summary>
        /// 按钮类型
        /// </summary>
        public ButtonGroupItemStyleSelectorType ButtonItemType
        {
            get => _buttonItemType;
            set
            {
                if (_buttonItemType == value) return;
                _buttonItemType = value;
                OnPropertyChanged(nameof(ButtonItemType));
            }
        }
    }
}
