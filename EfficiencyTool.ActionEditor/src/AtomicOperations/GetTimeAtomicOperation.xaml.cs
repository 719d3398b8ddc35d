/*
 * Defines the editor-side model of the time action, identified by ActionType.Time, with its title
 * and tip read through LanguageUtil. The constructor builds every option row up front as
 * AtomicOperationInfo entries: twelve in Conventional, thirteen in Output and one notes input in
 * Other. It then turns on IsShowDelay. Each overridden property setter raises a change
 * notification only when the stored value actually changes. SingleSelectChangedCmd is the only
 * handler with a body. When the time-format choice changes, it walks the Conventional rows and
 * shows or hides four of them, so it relies on the constructor having filled Conventional first.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System.Windows;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Gets the get system time.
    /// </summary>
    /// <seealso cref="AtomicOperationBase" />
    public class GetTimeAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// The action type
        /// </summary>
        public override ActionType ActionType => ActionType.Time;

        /// <summary>
        /// The name
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.FunctionGetTime);

        /// <summary>
        /// The tip
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.FunctionGetTimeTip);

        /// <summary>
        /// The tutorial URL
        /// </summary>
        public override string TutorialUrl => "https://www.guides.example/guide/how-to-use-windows-shortcuts.html";

        #region Properties

        /// <summary>
        /// The conventional
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            // The getter hands back the stored collection instance itself. The setter stores a new
            // instance and announces it, so the view can rebind to the replacement.
            get => _conventional; set
            {
                // The static object.Equals returns true for the same reference or for two nulls,
                // and BindableCollection does not override Equals. Assigning the instance already
                // held therefore raises no notification. Adding or removing rows in place is
                // announced by the collection's own change events, not by this setter.
                if (Equals(_conventional, value))
                {
                    return;
                }
                // The field is written before the notification so that any handler reading
                // Conventional during the event sees the new collection.
                _conventional = value;
                // nameof keeps the event's property name tied to the property, so a rename cannot
                // leave listeners watching a stale name.
                OnPropertyChanged(nameof(Conventional));
            }
        }
        /// <summary>
        /// Starts as null and is first filled by the constructor. SingleSelectChangedCmd enumerates
        /// it, so that handler must not run before construction has finished.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;

        /// <summary>
        /// The advanced
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            // Uses the same guard-then-notify pattern as Conventional. The constructor never
            // assigns this property, so it is still null right after construction and any reader
            // has to allow for that.
            get => _advanced; set
            {
                // Returns early when the incoming value is the same reference, or both values are
                // null, so setting null while it is already null raises nothing.
                if (Equals(_advanced, value))
                {
                    return;
                }
                // Stores the value before notifying, so listeners read the new collection.
                _advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }
        /// <summary>
        /// Backing store for Advanced. Its default is null.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;

        /// <summary>
        /// The output
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            // Holds the output rows. Like the other collections, it notifies only when a different
            // instance is assigned.
            get => _output; set
            {
                // A reference match means no change, so no event is raised.
                if (Equals(_output, value))
                {
                    return;
                }
                // Assignment comes before the notification, in the same order as the other
                // setters.
                _output = value;
                OnPropertyChanged(nameof(Output));
            }
        }
        /// <summary>
        /// Null until the constructor assigns the thirteen-row output collection.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output;

        /// <summary>
        /// Gets or sets the information.
        /// </summary>
        /// <value>The information.</value>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            // Holds the extra rows. The constructor fills it with a single notes-input row.
            get => _other; set
            {
                // Skips the notification when the same instance, or null over null, is assigned.
                if (Equals(_other, value))
                {
                    return;
                }
                // Updated before the event so bound views read the new rows.
                _other = value;
                OnPropertyChanged(nameof(Other));
            }
        }
        /// <summary>
        /// Backing store for Other. It stays null until the constructor runs.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other;

        /// <summary>
        /// The delay
        /// </summary>
        public override string Delay
        {
            // Holds the delay as raw text, not as a number, so any text the view supplies is kept
            // unchanged here.
            get => _delay; set
            {
                // string.Equals compares ordinally and is case-sensitive, and two nulls count as
                // equal. For example, changing "5" to "05" counts as a change and notifies, while
                // assigning "5" again does not.
                if (string.Equals(_delay, value))
                {
                    return;
                }
                // Stored before the notification, following the pattern of the other setters.
                _delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }
        /// <summary>
        /// The constructor never sets this, so the delay text stays null until something assigns
        /// it.
        /// </summary>
        private string _delay;


        /// <summary>
        /// Whether to delay
        /// </summary>
        public override bool IsDelay
        {
            // Boolean flag with change notification. Only a real flip from false to true, or back,
            // raises the event.
            get => _isDelay; set
            {
                // An unchanged value returns early, so repeating the same assignment is silent.
                if (_isDelay == value)
                {
                    return;
                }
                // Written before notifying so handlers see the flipped value.
                _isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }
        /// <summary>
        /// Defaults to false, and the constructor leaves it at that.
        /// </summary>
        private bool _isDelay;

        /// <summary>
        /// The show delay
        /// </summary>
        public override bool IsShowDelay
        {
            // The constructor sets this to true. Because the field starts at false, that first
            // assignment passes the guard and raises one notification.
            get => _isShowDelay; set
            {
                // Returns early when the flag already holds the requested value.
                if (_isShowDelay == value)
                {
                    return;
                }
                // Stored first so listeners reading IsShowDelay get the updated flag.
                _isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }
        /// <summary>
        /// Backing flag for IsShowDelay. It is false by default until the constructor's final step
        /// turns it on.
        /// </summary>
        private bool _isShowDelay;

        /// <summary>
        /// The delay is error
        /// </summary>
        public override bool DelayIsError
        {
            // Error flag for the delay, with the same guarded notification as the other booleans.
            // Nothing in this class sets it.
            get => _delayIsError; set
            {
                // No event is raised when the flag does not change.
                if (_delayIsError == value)
                {
                    return;
                }
                // Assigned before the change notification is raised.
                _delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }
        /// <summary>
        /// Starts false.
        /// </summary>
        private bool _delayIsError;

        #endregion

        #region Function

        /// <summary>
        /// The multiple input select changed cmd
        /// </summary>
        /// <param name="item">The item.</param>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// The single input select changed cmd
        /// </summary>
        /// <param name="item">The item.</param>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// The single select changed cmd
        /// </summary>
        /// <param name="item">The item.</param>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Reacts only when the changed row is the time-format row. Every other single-select
            // row in Conventional or Output falls through with no effect. The code reads
            // item.Item.Id, so it expects item.Item to hold the chosen entry; a null there would
            // throw when it is dereferenced.
            if (Equals(LanguageKey.TimeFormat, item.Type))
            {
                // Walks Conventional only. The Output row that shares the LeftOrRightShift key is
                // never touched here. Rows whose type matches none of the four cases keep their
                // current visibility.
                foreach (var singleItem in Conventional)
                {
                    // Each case recomputes IsShow from the chosen format's Id, so selections are
                    // not cumulative: switching formats can hide a row the previous format showed.
                    switch (singleItem.Type)
                    {
                        // The Negative checkbox row.
                        case LanguageKey.Negative:
                            // Shown for three of the five formats. Choosing
                            // IntervalTimeMilliseconds, BackTimeMicroseconds or
                            // BackTimeNanoseconds sets it true; choosing BackTimeMilliseconds or
                            // GetBigerNumber sets it false.
                            singleItem.IsShow = item.Item.Id == LanguageKey.IntervalTimeMilliseconds.ToString() || item.Item.Id == LanguageKey.BackTimeMicroseconds.ToString() || item.Item.Id == LanguageKey.BackTimeNanoseconds.ToString();
                            // Leaves the switch and goes on to the next row.
                            break;

                        // The Conventional LeftOrRightShift row.
                        case LanguageKey.LeftOrRightShift:
                            // Visible only for BackTimeMilliseconds. For example, picking
                            // BackTimeMilliseconds shows this row and hides Negative, DecimalPlace
                            // and GetBigerNumber.
                            singleItem.IsShow = item.Item.Id == LanguageKey.BackTimeMilliseconds.ToString();
                            // Ends this case.
                            break;

                        // The DecimalPlace row.
                        case LanguageKey.DecimalPlace:
                            // Shown for the microsecond and nanosecond formats. Picking
                            // BackTimeNanoseconds, for example, shows DecimalPlace and Negative
                            // and hides LeftOrRightShift and GetBigerNumber.
                            singleItem.IsShow = item.Item.Id == LanguageKey.BackTimeMicroseconds.ToString() || item.Item.Id == LanguageKey.BackTimeNanoseconds.ToString();
                            // Ends this case.
                            break;

                        // The GetBigerNumber row. Its Type key is also the Id of the fifth
                        // time-format entry.
                        case LanguageKey.GetBigerNumber:
                            // Shown only when that same-named format is chosen. In that case the
                            // other three toggled rows are all hidden.
                            singleItem.IsShow = item.Item.Id == LanguageKey.GetBigerNumber.ToString();
                            // Ends the last case. Rows such as SubtractTime or AddMilliseconds are
                            // never toggled by this method.
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The multiple select changed cmd
        /// </summary>
        /// <param name="item">The item.</param>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        /// <summary>
        /// The button command
        /// </summary>
        /// <param name="item">The item.</param>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {

        }

        /// <summary>
        /// The update UI
        /// </summary>
        public override void UpdateUI()
        {

        }

        #endregion

        #region Constructors
        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public GetTimeAtomicOperation()
        {
            // Built in a local variable and assigned to Conventional in one step later, so only a
            // single change notification carries the full set of rows.
            var conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The time-format selector. SingleSelectChangedCmd keys off this row's Type.
                    // IsCanUseVariable is false here, and it is the only row that sets it.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.TimeFormat,
                    Title = LanguageUtil.GetValue(LanguageKey.TimeFormat),
                    Tip = LanguageUtil.GetValue(LanguageKey.TimeFormatTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Each entry's Id is the string form of its key, which is the same
                            // string SingleSelectChangedCmd builds for its comparisons. Changing
                            // how an Id is built would break those visibility matches.
                            Id = LanguageKey.IntervalTimeMilliseconds.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.IntervalTimeMilliseconds)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.BackTimeMilliseconds.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BackTimeMilliseconds)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.BackTimeMicroseconds.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BackTimeMicroseconds)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.BackTimeNanoseconds.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BackTimeNanoseconds)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.GetBigerNumber.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.GetBigerNumber)
                        }
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.Negative,
                    Title = LanguageUtil.GetValue(LanguageKey.Negative),
                    Tip = LanguageUtil.GetValue(LanguageKey.NegativeTip)
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.LeftOrRightShift,
                    Title = LanguageUtil.GetValue(LanguageKey.LeftOrRightShift),
                    Tip = LanguageUtil.GetValue(LanguageKey.LeftOrRightShiftTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Yes and No entries for the LeftOrRightShift row. This row sets no
                            // InputValue and no DefaultVariableType, unlike most rows after it.
                            // Its visibility is driven by the time-format choice.
                            Id = LanguageKey.Yes.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.DecimalPlace,
                    Title = LanguageUtil.GetValue(LanguageKey.DecimalPlace),
                    Tip = LanguageUtil.GetValue(LanguageKey.DecimalPlaceTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The DecimalPlace row's Yes and No entries. Its DefaultVariableType
                            // is Double, and it becomes visible only for the microsecond or
                            // nanosecond formats.
                            Id = LanguageKey.Yes.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.GetBigerNumber,
                    Title = LanguageUtil.GetValue(LanguageKey.GetBigerNumber),
                    Tip = LanguageUtil.GetValue(LanguageKey.GetBigerNumberTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The GetBigerNumber row's choices. It uses Long as its
                            // DefaultVariableType and is shown only when the format of the same
                            // key is selected.
                            Id = LanguageKey.Yes.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Long
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.SubtractTime,
                    Title = LanguageUtil.GetValue(LanguageKey.SubtractTime),
                    Tip = LanguageUtil.GetValue(LanguageKey.SubtractTimeTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The SubtractTime row. It starts with InputValue "0" and an Int
                            // default variable type. The time-format handler never changes its
                            // visibility.
                            Id = LanguageKey.Yes.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.AddLeft,
                    Title = LanguageUtil.GetValue(LanguageKey.AddLeft),
                    Tip = LanguageUtil.GetValue(LanguageKey.AddLeftTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AddLeft row. Like SubtractTime, it has the same Yes and No
                            // entries, starts at "0" and defaults to Int.
                            Id = LanguageKey.Yes.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.IntervalTimeRetentionDecimalLength,
                    Title = LanguageUtil.GetValue(LanguageKey.IntervalTimeRetentionDecimalLength),
                    Tip = LanguageUtil.GetValue(LanguageKey.IntervalTimeRetentionDecimalLengthTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The IntervalTimeRetentionDecimalLength row also starts at "0" with
                            // an Int default type and the same two entries.
                            Id = LanguageKey.Yes.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.AddTens,
                    Title = LanguageUtil.GetValue(LanguageKey.AddTens),
                    Tip = LanguageUtil.GetValue(LanguageKey.AddTensTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AddTens row, configured the same way: Yes and No entries,
                            // InputValue "0", Int default type.
                            Id = LanguageKey.Yes.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.AddMilliseconds,
                    Title = LanguageUtil.GetValue(LanguageKey.AddMilliseconds),
                    Tip = LanguageUtil.GetValue(LanguageKey.AddMillisecondsTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AddMilliseconds row starts at "0" but defaults to Double rather
                            // than Int.
                            Id = LanguageKey.Yes.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.AddMicroseconds,
                    Title = LanguageUtil.GetValue(LanguageKey.AddMicroseconds),
                    Tip = LanguageUtil.GetValue(LanguageKey.AddMicrosecondsTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AddMicroseconds row's entries. Its starting InputValue is the
                            // text of a .NET custom date-time pattern rather than a number, and it
                            // sets no DefaultVariableType.
                            Id = LanguageKey.Yes.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    InputValue = "yyyy-MM-dd HH:mm:ss"
                }
            };

            // Appended after the initializer, so this checkbox is the last of the twelve
            // Conventional rows. It is the only row created with IsChecked set to true.
            conventional.Add(new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CheckBox,
                Type = LanguageKey.TimeFormatType1,
                Title = LanguageUtil.GetValue(LanguageKey.TimeFormatType1),
                Tip = LanguageUtil.GetValue(LanguageKey.TimeFormatType1Tip),
                IsChecked = true
            });
            // Assigning through the property raises the Conventional notification. The field was
            // null, so the Equals guard lets it through.
            Conventional = conventional;

            // Output rows all use the SingleSelect template, and each offers the same two entries,
            // BasicTime and No. They differ by Type, tip and DefaultVariableType.
            var output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The SystemTimeType row, the only Output row with a String default type.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.SystemTimeType,
                    Title = LanguageUtil.GetValue(LanguageKey.SystemTimeType),
                    Tip = LanguageUtil.GetValue(LanguageKey.SystemTimeTypeTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // BasicTime and No are built as new entry objects for every row, so no
                            // two rows share an entry instance.
                            Id = LanguageKey.BasicTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BasicTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.String
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.TimeMultiple,
                    Title = LanguageUtil.GetValue(LanguageKey.TimeMultiple),
                    Tip = LanguageUtil.GetValue(LanguageKey.TimeMultipleTip2),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The TimeMultiple row uses the TimeMultipleTip2 tip text and a Long
                            // default type.
                            Id = LanguageKey.BasicTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BasicTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Long
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.LeftOrRightShift,
                    Title = LanguageUtil.GetValue(LanguageKey.LeftOrRightShift),
                    Tip = LanguageUtil.GetValue(LanguageKey.LeftOrRightShiftTip2),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The Output LeftOrRightShift row reuses the Conventional key but
                            // takes its tip from LeftOrRightShiftTip2 and sets no
                            // DefaultVariableType. The format handler never toggles it, because it
                            // walks Conventional only.
                            Id = LanguageKey.BasicTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BasicTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.AdvancedSubtractTime,
                    Title = LanguageUtil.GetValue(LanguageKey.AdvancedSubtractTime),
                    Tip = LanguageUtil.GetValue(LanguageKey.AdvancedSubtractTimeTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AdvancedSubtractTime row defaults to Double.
                            Id = LanguageKey.BasicTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BasicTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.AdvancedDecimalPlace,
                    Title = LanguageUtil.GetValue(LanguageKey.AdvancedDecimalPlace),
                    Tip = LanguageUtil.GetValue(LanguageKey.AdvancedDecimalPlaceTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AdvancedDecimalPlace row, also with a Double default type.
                            Id = LanguageKey.BasicTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BasicTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.AdvancedIntervalTimeRetentionDecimalLength,
                    Title = LanguageUtil.GetValue(LanguageKey.AdvancedIntervalTimeRetentionDecimalLength),
                    Tip = LanguageUtil.GetValue(LanguageKey.AdvancedIntervalTimeRetentionDecimalLengthTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AdvancedIntervalTimeRetentionDecimalLength row, Double.
                            Id = LanguageKey.BasicTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BasicTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.AdvancedAddTens,
                    Title = LanguageUtil.GetValue(LanguageKey.AdvancedAddTens),
                    Tip = LanguageUtil.GetValue(LanguageKey.AdvancedAddTensTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AdvancedAddTens row, Double. Its Conventional counterpart
                            // AddTens uses Int instead.
                            Id = LanguageKey.BasicTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BasicTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.AdvancedAddMilliseconds,
                    Title = LanguageUtil.GetValue(LanguageKey.AdvancedAddMilliseconds),
                    Tip = LanguageUtil.GetValue(LanguageKey.AdvancedAddMillisecondsTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AdvancedAddMilliseconds row defaults to Int, while Conventional
                            // AddMilliseconds defaults to Double.
                            Id = LanguageKey.BasicTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BasicTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.AdvancedAddMicroseconds,
                    Title = LanguageUtil.GetValue(LanguageKey.AdvancedAddMicroseconds),
                    Tip = LanguageUtil.GetValue(LanguageKey.AdvancedAddMicrosecondsTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AdvancedAddMicroseconds row, Int.
                            Id = LanguageKey.BasicTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BasicTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.AddNanoseconds,
                    Title = LanguageUtil.GetValue(LanguageKey.AddNanoseconds),
                    Tip = LanguageUtil.GetValue(LanguageKey.AddNanosecondsTip2),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AddNanoseconds row takes its tip from AddNanosecondsTip2 and
                            // defaults to Int.
                            Id = LanguageKey.BasicTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BasicTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.AdvancedAddLeft,
                    Title = LanguageUtil.GetValue(LanguageKey.AdvancedAddLeft),
                    Tip = LanguageUtil.GetValue(LanguageKey.AdvancedAddLeftTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AdvancedAddLeft row, Int.
                            Id = LanguageKey.BasicTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BasicTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.AddNumber,
                    Title = LanguageUtil.GetValue(LanguageKey.AddNumber),
                    Tip = LanguageUtil.GetValue(LanguageKey.AddNumberTip2),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AddNumber row uses the AddNumberTip2 tip and a Double default
                            // type.
                            Id = LanguageKey.BasicTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BasicTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.AddSeconds,
                    Title = LanguageUtil.GetValue(LanguageKey.AddSeconds),
                    Tip = LanguageUtil.GetValue(LanguageKey.AddSecondsTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The AddSeconds row is the thirteenth and last Output row, with a
                            // Double default type.
                            Id = LanguageKey.BasicTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.BasicTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Double
                }
            };
            // Published through the setter so the Output notification fires once with every row
            // present.
            Output = output;

            // Assigned directly through the property. The single row is a free-text notes input
            // with no entries and no tip.
            Other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // SingleInput rows take typed text, so no Items collection is built here.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.NotesContent,
                    Title = LanguageUtil.GetValue(LanguageKey.NotesContent)
                }
            };

            // Set last, after all collections exist. Because the flag starts false, this
            // assignment raises IsShowDelay's change notification.
            IsShowDelay = true;
        }
        #endregion
    }
}
