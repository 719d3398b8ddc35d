/*
 * Holds the bindable state of one editable operation field: its template, title, tip, entered
 * value, single selection, multi-selection and display flags. Each property with a backing field
 * compares the incoming value with the stored one and calls OnPropertyChanged only when they
 * differ, so assigning the same value again raises nothing. Type, DefaultVariableType, ValueTypes
 * and IsCanUseVariable are plain auto-properties and raise no notification when reassigned. Both
 * collections start empty rather than null, and IsShow, IsReadOnly, CanNull and IsCanUseVariable
 * all default to true.
 */
using System.Collections.Generic;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using Stylet;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    public class AtomicOperationInfo : NotifyPropertyChanged
    {
        private AtomicOperationType _templateType;

        /// <summary>
        /// 模板类型
        /// </summary>
        public AtomicOperationType TemplateType
        {
            get => _templateType;
            set
            {
                // Enum values compare by value, so re-assigning the current template type returns
                // before any notification.
                if (_templateType == value) return;
                _templateType = value;
                OnPropertyChanged(nameof(TemplateType));
            }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public LanguageKey Type { get; set; }

        private string _title;

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get => _title;
            set
            {
                // The static string.Equals is null-safe and ordinal, so null to null is a no-op,
                // while null to an empty string counts as a change and notifies.
                if (string.Equals(_title, value)) return;
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        private string _tip;

        /// <summary>
        /// 提示
        /// </summary>
        public string Tip
        {
            get => _tip;
            set
            {
                if (string.Equals(_tip, value)) return;
                _tip = value;
                OnPropertyChanged(nameof(Tip));
            }
        }

        /// <summary>
        /// Kept as text whatever DefaultVariableType or the selected item's value type is; the
        /// setter does no conversion or validation.
        /// </summary>
        private string _inputValue;
        
        /// <summary>
        /// 输入值或输出值
        /// </summary>
        public string InputValue
        {
            get => _inputValue;
            set
            {
                if (string.Equals(_inputValue, value)) return;
                _inputValue = value;
                OnPropertyChanged(nameof(InputValue));
            }
        }

        /// <summary>
        /// 默认变量类型
        /// </summary>
        public VariableValueType DefaultVariableType { get; set; }

        private AtomicOperationItemInfo _item;

        /// <summary>
        /// 当前选中的项
        /// </summary>
        public AtomicOperationItemInfo Item
        {
            get => _item;
            set
            {
                // object.Equals uses reference equality unless AtomicOperationItemInfo overrides
                // Equals, which its shown class does not, so a different instance with the same Id
                // and Name still notifies.
                if (Equals(_item, value)) return;
                _item = value;
                OnPropertyChanged(nameof(Item));
            }
        }

        /// <summary>
        /// Initialised so callers and bindings can add to Items without a null check; the setter
        /// notifies only when the whole collection is replaced, while adds and removes are reported
        /// by BindableCollection's own collection-change events.
        /// </summary>
        private BindableCollection<AtomicOperationItemInfo> _items = new BindableCollection<AtomicOperationItemInfo>();
        
        /// <summary>
        /// 所有可选项
        /// </summary>
        public BindableCollection<AtomicOperationItemInfo> Items
        {
            get => _items;
            set
            {
                if (Equals(_items, value)) return;
                _items = value;
                OnPropertyChanged(nameof(Items));
            }
        }

        /// <summary>
        /// 可选值类型
        /// </summary>
        public List<VariableValueType> ValueTypes { get; set; } = new List<VariableValueType>();

        /// <summary>
        /// 是否可以使用变量
        /// </summary>
        public bool IsCanUseVariable { get; set; } = true;

        /// <summary>
        /// Separate from Item: Item tracks the single current choice while this holds the
        /// multi-select set, and nothing in this class keeps the two in sync.
        /// </summary>
        private BindableCollection<AtomicOperationItemInfo> _selectedItems = new BindableCollection<AtomicOperationItemInfo>();

        /// <summary>
        /// 多选选中的项
        /// </summary>
        public BindableCollection<AtomicOperationItemInfo> SelectedItems
        {
            get => _selectedItems;
            set
            {
                if (Equals(_selectedItems, value)) return;
                _selectedItems = value;
                OnPropertyChanged(nameof(SelectedItems));
            }
        }

        private bool _isChecked;

        /// <summary>
        /// 是否已选中
        /// </summary>
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                if (_isChecked == value) return;
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// Starts visible, so a field is shown unless IsShow is set to false.
        /// </summary>
        private bool _isShow = true;

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool IsShow
        {
            get => _isShow;
            set
            {
                if (_isShow == value) return;
                _isShow = value;
                OnPropertyChanged(nameof(IsShow));
            }
        }

        /// <summary>
        /// Starts as true, so the value stays read-only until IsReadOnly is explicitly set to
        /// false.
        /// </summary>
        private bool _isReadOnly = true;
        
        /// <summary>
        /// 是否只读
        /// </summary>
        public bool IsReadOnly
        {
            get => _isReadOnly;
            set
            {
                if (_isReadOnly == value) return;
                _isReadOnly = value;
                OnPropertyChanged(nameof(IsReadOnly));
            }
        }

        /// <summary>
        /// Defaults to allowing an empty value.
        /// </summary>
        private bool _canNull = true;

        /// <summary>
        /// 是否可为空
        /// </summary>
        public bool CanNull
        {
            get => _canNull;
            set
            {
                if (_canNull == value) return;
                _canNull = value;
                OnPropertyChanged(nameof(CanNull));
            }
        }
    }
}
