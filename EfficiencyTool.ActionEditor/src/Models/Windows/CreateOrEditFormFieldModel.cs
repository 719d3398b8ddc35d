/*
 * A bindable state holder for one form field's settings, built on Stylet's NotifyPropertyChanged.
 * Every notifying setter compares the incoming value with its backing field and raises
 * PropertyChanged only when they differ, so bound views refresh only on real edits. Variables and
 * InputModels start as empty collections; replacing a collection raises a change, while adding
 * items relies on the collection's own notifications. InputModelList is a fixed lookup from value
 * type to offered input modes. No member here links InputModel or InputModels to that lookup or
 * sets IsVariableError; those values are assigned from outside the class.
 */
using System.Collections.Generic;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using Stylet;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    /// <summary>
    /// Backing data for creating or editing one form field: bound variable, title, help, group,
    /// input mode and validation limits.
    /// </summary>
    public class CreateOrEditFormFieldModel : NotifyPropertyChanged
    {
        /// <summary>
        /// Plain auto-property with no change notification, so assigning it does not update any
        /// binding.
        /// </summary>
        public string CombinationActionEditorEventAggregatorToken { get; set; }

        public AtomicOperationItemInfo Variable
        {
            get => _variable;
            set
            {
                // Uses AtomicOperationItemInfo's own Equals if it overrides it, otherwise
                // reference equality; an equal value is ignored and the field keeps the previous
                // instance.
                if (Equals(_variable, value))
                {
                    return;
                }

                _variable = value;
                OnPropertyChanged();
            }
        }

        public BindableCollection<AtomicOperationItemInfo> Variables
        {
            get => _variables;
            set
            {
                // For these collections this is normally reference equality, so assigning a new
                // collection with the same items still raises PropertyChanged.
                if (Equals(_variables, value))
                {
                    return;
                }

                _variables = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts empty rather than null, so a view can bind and items can be added before any
        /// assignment; the setter still accepts null, since Equals(collection, null) is false.
        /// </summary>
        private BindableCollection<AtomicOperationItemInfo> _variables = new BindableCollection<AtomicOperationItemInfo>();

        /// <summary>
        /// Only the flag is stored; nothing in this class reads it to block changes to Variable or
        /// Variables.
        /// </summary>
        public bool IsCanVariables
        {
            get => _isCanVariables;
            set
            {
                if (_isCanVariables == value)
                {
                    return;
                }

                _isCanVariables = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts true, so variable selection is enabled until something turns it off.
        /// </summary>
        private bool _isCanVariables = true;

        /// <summary>
        /// Defaults to false, and nothing in this class sets it, so it only turns true when outside
        /// code assigns it.
        /// </summary>
        public bool IsVariableError
        {
            get => _isVariableError;
            set
            {
                if (_isVariableError == value)
                {
                    return;
                }

                _isVariableError = value;
                OnPropertyChanged();
            }
        }

        public string FieldTitle
        {
            get => _fieldTitle;
            set
            {
                // Ordinal comparison treats case as significant, so "Name" to "name" raises
                // PropertyChanged; null and "" also count as different values.
                if (string.Equals(_fieldTitle, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _fieldTitle = value;
                OnPropertyChanged();
            }
        }

        public string HelpTip
        {
            get => _helpTip;
            set
            {
                if (string.Equals(_helpTip, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _helpTip = value;
                OnPropertyChanged();
            }
        }

        public string Group
        {
            get => _group;
            set
            {
                if (string.Equals(_group, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _group = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Nullable so that "no input mode chosen yet" is distinct from any LanguageKey value.
        /// </summary>
        public LanguageKey? InputModel
        {
            get => _inputModel;
            set
            {
                // Compares the nullable values: null to null raises nothing, null to
                // LanguageKey.Text raises a change, and Text to Text is ignored.
                if (Equals(_inputModel, value))
                {
                    return;
                }

                _inputModel = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Holds CreateOrEditFormFieldInputModelInfo items, not the LanguageKey values that
        /// InputModelList returns, so the entries must be built from those keys before they go in
        /// here.
        /// </summary>
        public BindableCollection<CreateOrEditFormFieldInputModelInfo> InputModels
        {
            get => _inputModels;
            set
            {
                if (Equals(_inputModels, value))
                {
                    return;
                }

                _inputModels = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Maps each variable value type to the input modes offered for it. List and Dictionary
        /// have no entry, so a lookup for them must use TryGetValue or ContainsKey. A new
        /// dictionary is built on every read.
        /// </summary>
        public Dictionary<VariableValueType, List<LanguageKey>> InputModelList => new Dictionary<VariableValueType, List<LanguageKey>>()
        {
            [VariableValueType.Datetime] = new List<LanguageKey>()
            {
                LanguageKey.Time
            },
            [VariableValueType.Text] = new List<LanguageKey>()
            {
                LanguageKey.OptionalValue,
                LanguageKey.Text,
                LanguageKey.Default,
                LanguageKey.MaximumCharacters,
                LanguageKey.MinimumRange,
                LanguageKey.Variable,
                LanguageKey.Write,
                LanguageKey.Password,
                LanguageKey.MultiLine
            },
            [VariableValueType.Boolean] = new List<LanguageKey>()
            {
                LanguageKey.OpenClose
            },
            [VariableValueType.Number] = new List<LanguageKey>()
            {
                LanguageKey.Digital,
                LanguageKey.Slider,
                LanguageKey.Default
            },
            [VariableValueType.Timespan] = new List<LanguageKey>()
            {
                LanguageKey.Digital,
                LanguageKey.Slider,
                LanguageKey.Default
            },
            [VariableValueType.Flag] = new List<LanguageKey>()
            {
                LanguageKey.Variable,
                LanguageKey.Text
            }
        };

        public string OptionalValue
        {
            get => _optionalValue;
            set
            {
                if (string.Equals(_optionalValue, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _optionalValue = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// No rule here keeps MinValue at or below MaxValue; both start at 0.
        /// </summary>
        public double MinValue
        {
            get => _minValue;
            set
            {
                // Exact double comparison: 0.1 + 0.2 and 0.3 differ, so that assignment raises a
                // change, and NaN never equals itself, so assigning NaN raises PropertyChanged
                // every time.
                if (_minValue == value)
                {
                    return;
                }

                _minValue = value;
                OnPropertyChanged();
            }
        }

        public double MaxValue
        {
            get => _maxValue;
            set
            {
                // Same exact comparison as MinValue, with the same NaN behaviour.
                if (_maxValue == value)
                {
                    return;
                }

                _maxValue = value;
                OnPropertyChanged();
            }
        }

        public string ValidationExpression
        {
            get => _validationExpression;
            set
            {
                // Stored as a raw string; nothing here parses or checks the expression, so an
                // invalid one is accepted without error.
                if (string.Equals(_validationExpression, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _validationExpression = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults to 0, and nothing here says whether 0 means no limit.
        /// </summary>
        public int MaxLength
        {
            get => _maxLength;
            set
            {
                // Negative values are accepted as they are; no range check is applied.
                if (_maxLength == value)
                {
                    return;
                }

                _maxLength = value;
                OnPropertyChanged();
            }
        }

        public string VisibilityExpression
        {
            get => _visibilityExpression;
            set
            {
                // Stored unparsed, like ValidationExpression.
                if (string.Equals(_visibilityExpression, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _visibilityExpression = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults to false; only the flag is stored, and no check here uses it.
        /// </summary>
        public bool IsNotNull
        {
            get => _isNotNull;
            set
            {
                if (_isNotNull == value)
                {
                    return;
                }

                _isNotNull = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Defaults to false, and setting it on one model does not clear it on any other.
        /// </summary>
        public bool IsFirst
        {
            get => _isFirst;
            set
            {
                if (_isFirst == value)
                {
                    return;
                }

                _isFirst = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Declared apart from the other backing fields but initialised the same way as _variables.
        /// </summary>
        private BindableCollection<CreateOrEditFormFieldInputModelInfo> _inputModels = new BindableCollection<CreateOrEditFormFieldInputModelInfo>();

        /// <summary>
        /// Starts null, so Variable reads null until assigned, and assigning null first raises
        /// nothing because Equals(null, null) is true.
        /// </summary>
        private AtomicOperationItemInfo _variable;
        private bool _isVariableError;
        private string _fieldTitle;
        private string _helpTip;
        private string _group;
        /// <summary>
        /// Starts null, so InputModel reports no mode until one is assigned.
        /// </summary>
        private LanguageKey? _inputModel;
        private string _optionalValue;
        /// <summary>
        /// Both limits start at 0.0, so a fresh model has an empty range.
        /// </summary>
        private double _minValue;
        private double _maxValue;
        private string _validationExpression;
        /// <summary>
        /// Starts at 0 through default initialisation.
        /// </summary>
        private int _maxLength;
        /// <summary>
        /// Starts null, like the other string fields, so bindings see null rather than an empty
        /// string until set.
        /// </summary>
        private string _visibilityExpression;
        private bool _isNotNull;
        private bool _isFirst;
    }
}
