/*
 * Holds the editable fields of one variable being added or edited: its value type, default text,
 * remark and the state, error and edit flags. Each of these raises a change notification only when
 * the new value differs from the stored one. The value-type choices come from ValueTypeList. Value
 * turns the typed DefaultValue into a long, double or bool according to ValueType. Names is a
 * plain list that raises no notification.
 */
using System.Collections.Generic;
using System.Globalization;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    public class AddVariableModel : NotifyPropertyChanged
    {
        public VariableValueType ValueType
        {
            get => _valueType;
            set
            {
                if (_valueType == value)
                {
                    return;
                }

                _valueType = value;
                OnPropertyChanged();
            }
        }

        public BindableCollection<AtomicOperationItemInfo> ValueTypes
        {
            get => _valueTypes;
            set
            {
                if (Equals(_valueTypes, value))
                {
                    return;
                }

                _valueTypes = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Built anew on every read, so each access returns fresh item objects whose labels come
        /// from LanguageUtil at that moment. Text is labelled with the Sentence key and Flag with
        /// the State key; there are eight entries, in this order.
        /// </summary>
        public List<AtomicOperationItemInfo> ValueTypeList => new List<AtomicOperationItemInfo>()
        {
            new AtomicOperationItemInfo()
            {
                ValueType = VariableValueType.Text,
                Label = LanguageUtil.GetValue(LanguageKey.Sentence)
            },

            new AtomicOperationItemInfo()
            {
                ValueType = VariableValueType.Number,
                Label = LanguageUtil.GetValue(LanguageKey.Number)
            },
            new AtomicOperationItemInfo()
            {
                ValueType = VariableValueType.Boolean,
                Label = LanguageUtil.GetValue(LanguageKey.Bool)
            },

            new AtomicOperationItemInfo()
            {
                ValueType = VariableValueType.Datetime,
                Label = LanguageUtil.GetValue(LanguageKey.Datetime)
            },
            new AtomicOperationItemInfo()
            {
                ValueType = VariableValueType.Timespan,
                Label = LanguageUtil.GetValue(LanguageKey.Timespan)
            },
            new AtomicOperationItemInfo()
            {
                ValueType = VariableValueType.List,
                Label = LanguageUtil.GetValue(LanguageKey.List)
            },
            new AtomicOperationItemInfo()
            {
                ValueType = VariableValueType.Flag,
                Label = LanguageUtil.GetValue(LanguageKey.State)
            },
            new AtomicOperationItemInfo()
            {
                ValueType = VariableValueType.Dictionary,
                Label = LanguageUtil.GetValue(LanguageKey.Dictionary)
            }
        };

        private VariableValueType _valueType;

        /// <summary>
        /// Starts as an empty collection rather than null; the setter skips notification when
        /// handed the same collection.
        /// </summary>
        private BindableCollection<AtomicOperationItemInfo> _valueTypes = new BindableCollection<AtomicOperationItemInfo>();
        public List<string> Names { get; set; } = new List<string>();

        public string DefaultValue
        {
            get => _defaultValue;
            set
            {
                // Ordinal comparison: text differing only in case, such as "a" and "A", counts as
                // a change and notifies.
                if (string.Equals(_defaultValue, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _defaultValue = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The default value as the variable holds it: a Number as a whole or a decimal number
        /// (read with the invariant culture, as ObjectExtend reads numbers), a
        /// Boolean as true or false; other types, and text that reads as neither, as typed.
        /// </summary>
        public object Value
        {
            get
            {
                // long is tried before double so that whole numbers stay integral: "42" gives 42L,
                // and because NumberStyles.Any allows group separators, "1,000" gives 1000L.
                if (ValueType == VariableValueType.Number && long.TryParse(DefaultValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var integer))
                {
                    return integer;
                }
                // Reached only when the long parse fails, for example with "3.5", which yields the
                // double 3.5; text that reads as neither number falls through to the last line.
                if (ValueType == VariableValueType.Number && double.TryParse(DefaultValue, NumberStyles.Any, CultureInfo.InvariantCulture, out var number))
                {
                    return number;
                }
                // bool.TryParse takes "True" or "false" in any letter case. A null DefaultValue
                // fails every parse and comes back as null. Value is computed on each read and
                // raises no notification of its own.
                return ValueType == VariableValueType.Boolean && bool.TryParse(DefaultValue, out var flag) ? flag : (object)DefaultValue;
            }
        }

        public bool IsUsedAsState
        {
            get => _isUsedAsState;
            set
            {
                if (_isUsedAsState == value)
                {
                    return;
                }

                _isUsedAsState = value;
                OnPropertyChanged();
            }
        }

        public string Remark
        {
            get => _remark;
            set
            {
                if (string.Equals(_remark, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _remark = value;
                OnPropertyChanged();
            }
        }


        public bool IsError
        {
            get => _isError;
            set
            {
                if (_isError == value)
                {
                    return;
                }

                _isError = value;
                OnPropertyChanged();
            }
        }

        public bool IsEdit
        {
            get => _isEdit;
            set
            {
                if (_isEdit == value)
                {
                    return;
                }

                _isEdit = value;
                OnPropertyChanged();
            }
        }

        private string _defaultValue;

        private bool _isUsedAsState;
        private string _remark;
        private bool _isError;
        private bool _isEdit;
    }
}
