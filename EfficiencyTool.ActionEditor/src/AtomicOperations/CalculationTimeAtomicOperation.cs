/*
 * Describes the editor panel for the calculation-time action. The constructor builds the rows for
 * the Conventional, Output and Other groups, and SingleSelectChangedCmd shows or hides rows in two
 * of those groups when the user picks a source in the SetTo row. Each row is an
 * AtomicOperationInfo whose Type is a LanguageKey, and that key both identifies the row for the
 * visibility switch and supplies its localized title and tip through LanguageUtil. Bindable
 * properties raise change notification through Stylet's SetAndNotify, while the constructor writes
 * the backing fields directly. Visibility depends only on the selected SetTo item's Id string, so
 * the Ids built in the constructor must stay in step with the strings compared in
 * SingleSelectChangedCmd and IsSpeedSource.
 */
using System;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Every property and handler here overrides AtomicOperationBase, so this class supplies the
    /// data and behaviour while the base type defines their shape; only the constructor and
    /// IsSpeedSource are its own.
    /// </summary>
    public class CalculationTimeAtomicOperation : AtomicOperationBase
    {
        public override ActionType ActionType => ActionType.CalculationTimeEditor;
        /// <summary>
        /// Name and Tip are expression-bodied, so they look up localized text on every read, unlike
        /// the row titles, tips and labels below, which are read once in the constructor and kept
        /// as fixed strings.
        /// </summary>
        public override string Name => LanguageUtil.GetValue((LanguageKey.CalculationTime));
        public override string Tip => LanguageUtil.GetValue((LanguageKey.CalculationTimeTip));
        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Backing field for the main group; the constructor fills it with eleven rows, the first
        /// being the SetTo single-select whose choice drives the visibility of several of the
        /// others.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            // SetAndNotify assigns and raises PropertyChanged only when the new value differs from
            // the current one, so setting the same collection instance again raises nothing;
            // additions and removals inside the collection are reported by BindableCollection
            // itself.
            set => SetAndNotify(ref _conventional, value);
        }

        /// <summary>
        /// The constructor never assigns this field, so Advanced returns null until a caller sets a
        /// collection.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _advanced;
            set => SetAndNotify(ref _advanced, value);
        }

        /// <summary>
        /// Backing field for the result rows; SingleSelectChangedCmd toggles six of its seven rows
        /// and leaves CalculationMethod as it is.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output;
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _output;
            set => SetAndNotify(ref _output, value);
        }

        /// <summary>
        /// Holds a single free-text row built in the constructor; no handler in this class reads or
        /// changes it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other;
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _other;
            set => SetAndNotify(ref _other, value);
        }

        /// <summary>
        /// Delay is kept as text rather than a number; this class neither parses it nor sets
        /// DelayIsError from it, and it starts as null.
        /// </summary>
        private string _delay;
        public override string Delay
        {
            get => _delay;
            set => SetAndNotify(ref _delay, value);
        }

        /// <summary>
        /// Keeps its default of false; nothing in this class changes it.
        /// </summary>
        private bool _isDelay;
        public override bool IsDelay
        {
            get => _isDelay;
            set => SetAndNotify(ref _isDelay, value);
        }


        /// <summary>
        /// The constructor sets this field to true directly, so IsShowDelay reads true from the
        /// start without a PropertyChanged event.
        /// </summary>
        private bool _isShowDelay;
        public override bool IsShowDelay
        {
            get => _isShowDelay;
            set => SetAndNotify(ref _isShowDelay, value);
        }

        private bool _delayIsError;
        public override bool DelayIsError
        {
            get => _delayIsError;
            set => SetAndNotify(ref _delayIsError, value);
        }

        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Only acts when the changed row is SetTo; a change reported for CalculationMethod or any
        /// Output row leaves visibility untouched. item and its selected Item must be non-null,
        /// because the Type check reads item first and each branch reads item.Item.Id. Each call
        /// recomputes IsShow for every tracked row from the current choice alone, so the result
        /// never depends on what was shown before.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Equals on the enum constant is true only when item.Type is the same LanguageKey
            // value, so rows of any other type fall through with no change.
            if (LanguageKey.SetTo.Equals(item.Type))
            {
                // Rows whose Type matches no case below, such as SetTo itself,
                // BoolValueAllVariables and IsEnabled, keep whatever IsShow they already had.
                foreach (var o in Conventional)
                {
                    switch (o.Type)
                    {
                        // MouseX and MouseY appear only for MouseIndicatorPosition; choosing
                        // MouseCurrentPosition or any of the three speed sources hides both.
                        case LanguageKey.MouseX:
                            o.IsShow = item.Item.Id == LanguageKey.MouseIndicatorPosition.ToString();
                            break;
                        case LanguageKey.MouseY:
                            o.IsShow = item.Item.Id == LanguageKey.MouseIndicatorPosition.ToString();
                            break;
                        // These six position and time inputs are shown only when the MouseXSpeed,
                        // MouseYSpeed or MouseOverallSpeed source is picked. For
                        // MouseCurrentPosition or MouseIndicatorPosition they are all hidden.
                        case LanguageKey.MouseCurrentPositionStartVerificationTime:
                            // For example, choosing MouseYSpeed makes IsSpeedSource return true,
                            // so this row and the five after it show while MouseX and MouseY above
                            // are hidden.
                            o.IsShow = IsSpeedSource(item.Item.Id);
                            break;
                        case LanguageKey.MouseCurrentPositionStartToMouseXInput:
                            o.IsShow = IsSpeedSource(item.Item.Id);
                            break;
                        case LanguageKey.MouseCurrentPositionStartToMouseYInput:
                            o.IsShow = IsSpeedSource(item.Item.Id);
                            break;
                        case LanguageKey.MouseCurrentPositionVerificationTime:
                            o.IsShow = IsSpeedSource(item.Item.Id);
                            break;
                        case LanguageKey.MouseCurrentPositionXInput:
                            o.IsShow = IsSpeedSource(item.Item.Id);
                            break;
                        case LanguageKey.MouseCurrentPositionYInput:
                            o.IsShow = IsSpeedSource(item.Item.Id);
                            break;
                    }
                }

                // Output follows the opposite rule: Mouse is shown for every source except
                // MouseIndicatorPosition, and the five rows after it only for that one source.
                // Trace: MouseIndicatorPosition hides Mouse and shows BlockTime, WheelMouse,
                // MouseSpeed, MouseHorizontalSpeed and MouseVerticalSpeed; MouseXSpeed or
                // MouseCurrentPosition shows Mouse and hides those five.
                foreach (var o in Output)
                {
                    // CalculationMethod has no case here, so its visibility does not follow the
                    // SetTo choice.
                    switch (o.Type)
                    {
                        case LanguageKey.Mouse:
                            // Uses != where the neighbouring cases use ==, so after a SetTo change
                            // Mouse and the five rows below it are never visible at the same time.
                            o.IsShow = item.Item.Id != LanguageKey.MouseIndicatorPosition.ToString();
                            break;
                        case LanguageKey.BlockTime:
                            o.IsShow = item.Item.Id == LanguageKey.MouseIndicatorPosition.ToString();
                            break;
                        case LanguageKey.WheelMouse:
                            o.IsShow = item.Item.Id == LanguageKey.MouseIndicatorPosition.ToString();
                            break;
                        case LanguageKey.MouseSpeed:
                            o.IsShow = item.Item.Id == LanguageKey.MouseIndicatorPosition.ToString();
                            break;
                        case LanguageKey.MouseHorizontalSpeed:
                            o.IsShow = item.Item.Id == LanguageKey.MouseIndicatorPosition.ToString();
                            break;
                        case LanguageKey.MouseVerticalSpeed:
                            o.IsShow = item.Item.Id == LanguageKey.MouseIndicatorPosition.ToString();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true only for the three speed sources, using ordinal string equality against
        /// enum names; of the five SetTo Ids, MouseCurrentPosition and MouseIndicatorPosition are
        /// the two that yield false. An Id built any other way, such as from a localized label,
        /// would never match, and a null id returns false.
        /// </summary>
        private static bool IsSpeedSource(string id)
        {
            return id == LanguageKey.MouseXSpeed.ToString()
                   || id == LanguageKey.MouseYSpeed.ToString()
                   || id == LanguageKey.MouseOverallSpeed.ToString();
        }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        public override void UpdateUI()
        {
        }

        /// <summary>
        /// Builds every row once; Title, Tip and each item Label are resolved through LanguageUtil
        /// here, so they hold the text of the language active at construction time. Each item Id is
        /// the LanguageKey name as a string, which is exactly what SingleSelectChangedCmd and
        /// IsSpeedSource compare against.
        /// </summary>
        public CalculationTimeAtomicOperation()
        {
            // Conventional rows in display order: the SetTo picker, a boolean row, MouseX and
            // MouseY, six numeric rows tied to the speed sources, then an IsEnabled checkbox.
            // Apart from SetTo and the checkbox, each row is a CanSingleInputSelect offering False
            // and True items. The six numeric rows start with InputValue "0", the first two typed
            // Int and the other four Double. MouseY differs from MouseX: it sets no
            // DefaultVariableType and its InputValue holds a TimeSpan-style custom format pattern
            // instead of a number.
            var ls = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // SetTo offers five sources and is the only row here that sets
                    // IsCanUseVariable, setting it to false.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.SetTo,
                    Title = LanguageUtil.GetValue(LanguageKey.SetTo),
                    Tip = LanguageUtil.GetValue(LanguageKey.SetToTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.MouseCurrentPosition.ToString(), Label = LanguageUtil.GetValue(LanguageKey.MouseCurrentPosition)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.MouseIndicatorPosition.ToString(), Label = LanguageUtil.GetValue(LanguageKey.MouseIndicatorPosition)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.MouseXSpeed.ToString(), Label = LanguageUtil.GetValue(LanguageKey.MouseXSpeed)},
                        new AtomicOperationItemInfo 
                            {Id = LanguageKey.MouseYSpeed.ToString(), Label = LanguageUtil.GetValue(LanguageKey.MouseYSpeed)},
                        new AtomicOperationItemInfo 
                            {Id = LanguageKey.MouseOverallSpeed.ToString(), Label = LanguageUtil.GetValue(LanguageKey.MouseOverallSpeed)}
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.BoolValueAllVariables,
                    Title = LanguageUtil.GetValue(LanguageKey.BoolValueAllVariables),
                    Tip = LanguageUtil.GetValue(LanguageKey.BoolValueAllVariablesTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.False.ToString(), Label = LanguageUtil.GetValue(LanguageKey.False)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)},
                    },
                    DefaultVariableType = VariableValueType.Bool
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MouseX,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseX),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseXTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo {Id = LanguageKey.False.ToString(), Label = LanguageUtil.GetValue(LanguageKey.False)},
                        new AtomicOperationItemInfo {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    DefaultVariableType = VariableValueType.Bool
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MouseY,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseY),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseYTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.False.ToString(), Label = LanguageUtil.GetValue(LanguageKey.False)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    InputValue = "d\\.hh\\:mm\\:ss"
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MouseCurrentPositionStartVerificationTime,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseCurrentPositionStartVerificationTime),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseCurrentPositionStartVerificationTimeTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.False.ToString(), Label = LanguageUtil.GetValue(LanguageKey.False)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MouseCurrentPositionStartToMouseXInput,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseCurrentPositionStartToMouseXInput),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseCurrentPositionStartToMouseXInputTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.False.ToString(), Label = LanguageUtil.GetValue(LanguageKey.False)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MouseCurrentPositionStartToMouseYInput,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseCurrentPositionStartToMouseYInput),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseCurrentPositionStartToMouseYInputTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.False.ToString(), Label = LanguageUtil.GetValue(LanguageKey.False)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MouseCurrentPositionVerificationTime,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseCurrentPositionVerificationTime),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseCurrentPositionVerificationTimeTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.False.ToString(), Label = LanguageUtil.GetValue(LanguageKey.False)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MouseCurrentPositionXInput,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseCurrentPositionXInput),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseCurrentPositionXInputTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.False.ToString(), Label = LanguageUtil.GetValue(LanguageKey.False)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MouseCurrentPositionYInput,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseCurrentPositionYInput),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseCurrentPositionYInputTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.False.ToString(), Label = LanguageUtil.GetValue(LanguageKey.False)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.IsEnabled,
                    Title = LanguageUtil.GetValue(LanguageKey.IsEnabled),
                    Tip = LanguageUtil.GetValue(LanguageKey.IsEnabledTip)
                }
            };
            // Conventional must hold this list before SingleSelectChangedCmd runs, since that
            // handler iterates it without a null check.
            _conventional = ls;


            // Output rows: CalculationMethod, Mouse, BlockTime, WheelMouse and the three speed
            // rows. Each is a SingleSelect with the same two items, SingleCalculation and True,
            // and they differ mainly in default variable type: Enums for CalculationMethod, Bool
            // for Mouse, Double for BlockTime through MouseHorizontalSpeed, and none for
            // MouseVerticalSpeed.
            var os = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // This row takes its tip from the plain tip key, while every later Output row
                    // uses a key ending in Tip2.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.CalculationMethod,
                    Title = LanguageUtil.GetValue(LanguageKey.CalculationMethod),
                    Tip = LanguageUtil.GetValue(LanguageKey.CalculationMethodTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.SingleCalculation.ToString(), Label = LanguageUtil.GetValue(LanguageKey.SingleCalculation)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    DefaultVariableType = VariableValueType.Enums
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Mouse,
                    Title = LanguageUtil.GetValue(LanguageKey.Mouse),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseTip2),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.SingleCalculation.ToString(), Label = LanguageUtil.GetValue(LanguageKey.SingleCalculation)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    DefaultVariableType = VariableValueType.Bool
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.BlockTime,
                    Title = LanguageUtil.GetValue(LanguageKey.BlockTime),
                    Tip = LanguageUtil.GetValue(LanguageKey.BlockTimeTip2),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.SingleCalculation.ToString(), Label = LanguageUtil.GetValue(LanguageKey.SingleCalculation)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.WheelMouse,
                    Title = LanguageUtil.GetValue(LanguageKey.WheelMouse),
                    Tip = LanguageUtil.GetValue(LanguageKey.WheelMouseTip2),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.SingleCalculation.ToString(), Label = LanguageUtil.GetValue(LanguageKey.SingleCalculation)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.MouseSpeed,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseSpeed),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseSpeedTip2),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.SingleCalculation.ToString(), Label = LanguageUtil.GetValue(LanguageKey.SingleCalculation)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.MouseHorizontalSpeed,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseHorizontalSpeed),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseHorizontalSpeedTip2),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.SingleCalculation.ToString(), Label = LanguageUtil.GetValue(LanguageKey.SingleCalculation)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    },
                    DefaultVariableType = VariableValueType.Double
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.MouseVerticalSpeed,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseVerticalSpeed),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseVerticalSpeedTip2),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.SingleCalculation.ToString(), Label = LanguageUtil.GetValue(LanguageKey.SingleCalculation)},
                        new AtomicOperationItemInfo
                            {Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True)}
                    }
                }
            };
            // Like Conventional, this list must be in place before any SetTo change, because the
            // handler walks Output right after Conventional.
            _output = os;

            _other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // A SingleInput row and the only row in this class built without a Tip or any
                    // items.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.IsIncreaseReduceAspect,
                    Title = LanguageUtil.GetValue(LanguageKey.IsIncreaseReduceAspect)
                }
            };

            // The only flag the constructor sets; IsDelay and DelayIsError keep their false
            // defaults and Delay stays null.
            _isShowDelay = true;
        }
    }
}
