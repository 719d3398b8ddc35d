/*
 * Describes one field of a fill-out form: its variable name, title, input kind, help text, group,
 * numeric limits, validation and visibility expressions, entered values, options, selection and
 * flags. Every property follows the same pattern. The setter returns early when the new value
 * equals the stored one; otherwise it stores the value and calls OnPropertyChanged with the
 * property name. InputModel also picks the view: FillOutFormDataTemplateSelector turns it into a
 * string and looks up a DataTemplate resource with that key. IsShow, IsReadOnly and CanNull start
 * true, so a fresh field is visible, read-only and allowed to be empty until told otherwise.
 */
using System;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;
using Stylet;

namespace EfficiencyTool.Action.Models.Windows
{
    /// <summary>
    /// 输入框信息
    /// </summary>
    public class FillOutFormInfo : NotifyPropertyChanged
    {
        /// <summary>
        /// 标识
        /// </summary>
        private string _actionVariable;
        public string ActionVariable
        {
            get => _actionVariable;
            set
            {
                if (string.Equals(_actionVariable, value, System.StringComparison.Ordinal)) return;
                _actionVariable = value;
                OnPropertyChanged(nameof(ActionVariable));
            }
        }

        /// <summary>
        /// 标题
        /// </summary>
        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, System.StringComparison.Ordinal)) return;
                _title = value;
                OnPropertyChanged(nameof(Title));
            }
        }

        /// <summary>
        /// 输入框类型
        /// </summary>
        private LanguageKey _inputModel;
        /// <summary>
        /// The enum member's name, taken through ToString, is the resource key that
        /// FillOutFormDataTemplateSelector looks up. Renaming a LanguageKey member used here
        /// therefore breaks template lookup unless the matching resource key is renamed too.
        /// </summary>
        public LanguageKey InputModel
        {
            get => _inputModel;
            set
            {
                if (_inputModel == value) return;
                _inputModel = value;
                OnPropertyChanged(nameof(InputModel));
            }
        }

        /// <summary>
        /// 帮助文本
        /// </summary>
        private string _helpText;

        public string HelpText
        {
            get => _helpText;
            set
            {
                if (string.Equals(_helpText, value, System.StringComparison.Ordinal)) return;
                _helpText = value;
                OnPropertyChanged(nameof(HelpText));
            }
        }

        /// <summary>
        /// 分组
        /// </summary>
        private string _group;
        public string Group
        {
            get => _group;
            set
            {
                if (string.Equals(_group, value, System.StringComparison.Ordinal)) return;
                _group = value;
                OnPropertyChanged(nameof(Group));
            }
        }

        /// <summary>
        /// 最小值
        /// </summary>
        private double _minValue;
        /// <summary>
        /// MinValue and MaxValue both default to 0 and are stored independently. Nothing here
        /// checks that MinValue does not exceed MaxValue.
        /// </summary>
        public double MinValue
        {
            get => _minValue;
            set
            {
                if (_minValue == value) return;
                _minValue = value;
                OnPropertyChanged(nameof(MinValue));
            }
        }

        /// <summary>
        /// 最大值
        /// </summary>
        private double _maxValue;
        public double MaxValue
        {
            get => _maxValue;
            set
            {
                if (_maxValue == value) return;
                _maxValue = value;
                OnPropertyChanged(nameof(MaxValue));
            }
        }

        /// <summary>
        /// 验证表达式
        /// </summary>
        private string _validationExpression;
        /// <summary>
        /// The expression is kept as plain text; this class neither parses nor evaluates it.
        /// </summary>
        public string ValidationExpression
        {
            get => _validationExpression;
            set
            {
                if (string.Equals(_validationExpression, value, System.StringComparison.Ordinal)) return;
                _validationExpression = value;
                OnPropertyChanged(nameof(ValidationExpression));
            }
        }

        /// <summary>
        /// 最大长度
        /// </summary>
        private int _maxLength;
        /// <summary>
        /// MaxLength defaults to 0 and is only stored here; whatever reads it decides what 0 means.
        /// </summary>
        public int MaxLength
        {
            get => _maxLength;
            set
            {
                if (_maxLength == value) return;
                _maxLength = value;
                OnPropertyChanged(nameof(MaxLength));
            }
        }

        /// <summary>
        /// 是否选中
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// 是否显示
        /// </summary>
        private string _visibilityExpression;
        /// <summary>
        /// Only the expression text is held. IsShow is a separate flag and is not updated from this
        /// value here.
        /// </summary>
        public string VisibilityExpression
        {
            get => _visibilityExpression;
            set
            {
                if (string.Equals(_visibilityExpression, value, System.StringComparison.Ordinal)) return;
                _visibilityExpression = value;
                OnPropertyChanged(nameof(VisibilityExpression));
            }
        }

        /// <summary>
        /// 输入值
        /// </summary>
        private string _inputValue;
        /// <summary>
        /// InputValue, OptionalValue and OptionValue are three independent strings; setting one
        /// never changes the others.
        /// </summary>
        public string InputValue
        {
            get => _inputValue;
            set
            {
                if (string.Equals(_inputValue, value, System.StringComparison.Ordinal)) return;
                _inputValue = value;
                OnPropertyChanged(nameof(InputValue));
            }
        }

        /// <summary>
        /// 备用输入值
        /// </summary>
        private string _optionalValue;
        public string OptionalValue
        {
            get => _optionalValue;
            set
            {
                if (string.Equals(_optionalValue, value, System.StringComparison.Ordinal)) return;
                _optionalValue = value;
                OnPropertyChanged(nameof(OptionalValue));
            }
        }

        /// <summary>
        /// 选中选项
        /// </summary>
        private string _optionValue;
        public string OptionValue
        {
            get => _optionValue;
            set
            {
                if (string.Equals(_optionValue, value, System.StringComparison.Ordinal)) return;
                _optionValue = value;
                OnPropertyChanged(nameof(OptionValue));
            }
        }

        /// <summary>
        /// 选项
        /// </summary>
        private BindableCollection<CommonOptionInfo> _options = new BindableCollection<CommonOptionInfo>();
        /// <summary>
        /// Equals on these collections compares instances, so the setter notifies only when a
        /// different collection is assigned. Adding or removing items bypasses this setter and
        /// relies on the collection's own change events. Assigning null is accepted, and later
        /// reads then return null.
        /// </summary>
        public BindableCollection<CommonOptionInfo> Options
        {
            get => _options;
            set
            {
                if (Equals(_options, value)) return;
                _options = value;
                OnPropertyChanged(nameof(Options));
            }
        }

        /// <summary>
        /// 选中选项
        /// </summary>
        private BindableCollection<CommonOptionInfo> _selectedItems = new BindableCollection<CommonOptionInfo>();
        /// <summary>
        /// SelectedItems is a separate collection from Options, and nothing here keeps its items a
        /// subset of Options. Like Options, it starts as an empty collection rather than null.
        /// </summary>
        public BindableCollection<CommonOptionInfo> SelectedItems
        {
            get => _selectedItems;
            set
            {
                if (Equals(_selectedItems, value)) return;
                _selectedItems = value;
                OnPropertyChanged(nameof(SelectedItems));
            }
        }
        
        /// <summary>
        /// 选中
        /// </summary>
        public bool IsChecked
        {
            // The backing field _isChecked is declared further up, among the other fields, not
            // beside this property.
            get => _isChecked;
            set
            {
                if (_isChecked == value) return;
                _isChecked = value;
                OnPropertyChanged(nameof(IsChecked));
            }
        }

        /// <summary>
        /// 显示
        /// </summary>
        private bool _isShow = true;
        /// <summary>
        /// IsShow starts true, so a new field is visible until set to false.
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
        /// 只读
        /// </summary>
        private bool _isReadOnly = true;
        /// <summary>
        /// IsReadOnly starts true, so a new field stays read-only unless a caller sets it to false.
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
        /// 是否可以为空
        /// </summary>
        private bool _canNull = true;
        /// <summary>
        /// CanNull starts true, so an empty value is allowed by default.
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

        /// <summary>
        /// 时间
        /// </summary>
        private DateTime? _time;
        public DateTime? Time
        {
            get => _time;
            set
            {
                // Equals on the nullable compares values. Two nulls are equal and raise no
                // notification. Two DateTimes with the same Ticks are also equal, even if their
                // Kind differs.
                if (Equals(_time, value)) return;
                _time = value;
                OnPropertyChanged(nameof(Time));
            }
        }
    }
}
