/*
 * Defines the editor model for the user-input atomic operation. The constructor fills three row
 * collections (Conventional, Output, Other). Each row carries a template type, a localized title
 * and tip, and its option items. Each property raises a change notification only when its value
 * really changes. When a single-select row changes, SingleSelectChangedCmd first hides a fixed set
 * of keyboard and output rows. It then shows a subset again, chosen by the selected option's Id.
 * Those Ids are the LanguageKey names given to the items in the constructor.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
   /// <summary>
   /// Supplies the concrete row collections and visibility rules for the UserInput action type; the
   /// four other selection hooks, ButtonCmd and UpdateUI are overridden with empty bodies.
   /// </summary>
   public class UserInputAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Backing fields are assigned directly in the constructor, so building the initial rows
        /// raises no PropertyChanged events; later replacements go through the properties and do
        /// notify.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        /// <summary>
        /// Advanced is never assigned in the constructor, so it stays null until something sets it
        /// through the property.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;
        private BindableCollection<AtomicOperationInfo> output;
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// The delay is kept as text; nothing in this class parses or validates it, and
        /// DelayIsError is only a flag that others set.
        /// </summary>
        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;

        /// <summary>
        /// Fixed identity of this operation; the localized Name and Tip below are looked up on
        /// every read, not cached.
        /// </summary>
        public override ActionType ActionType => ActionType.UserInput;

        public override string Name => LanguageUtil.GetValue(LanguageKey.UserInputAction);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.UserInputActionTip);

        /// <summary>
        /// A constant string, unlike Name and Tip, which come from the language table.
        /// </summary>
        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return this.conventional; }
            set
            {
                // object.Equals on two collections compares references here, so a new collection
                // with identical rows still counts as a change and raises Conventional; setting
                // the same instance again is ignored.
                if (Equals(this.conventional, value))
                {
                    return;
                }
                this.conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// Same guard as Conventional: only a different instance (or null versus non-null) raises a
        /// notification for Advanced.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get { return this.advanced; }
            set
            {
                if (Equals(this.advanced, value))
                {
                    return;
                }
                this.advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <summary>
        /// Replacing Output does not re-run SingleSelectChangedCmd, so IsShow flags on the new rows
        /// stay as they were when built.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get { return this.output; }
            set
            {
                if (Equals(this.output, value))
                {
                    return;
                }
                this.output = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        public override BindableCollection<AtomicOperationInfo> Other
        {
            get { return this.other; }
            set
            {
                if (Equals(this.other, value))
                {
                    return;
                }
                this.other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        public override string Delay
        {
            get { return this.delay; }
            set
            {
                // string.Equals compares by value, so setting "500" over "500" does nothing, and
                // null over null is also treated as unchanged.
                if (string.Equals(this.delay, value))
                {
                    return;
                }
                this.delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        public override bool IsDelay
        {
            get { return this.isDelay; }
            set
            {
                // Value-type guard: toggling IsDelay to its current value raises no event, which
                // keeps bound views from refreshing needlessly.
                if (this.isDelay == value)
                {
                    return;
                }
                this.isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        /// <summary>
        /// IsShowDelay, IsDelay and DelayIsError are independent flags here; changing one never
        /// updates the others.
        /// </summary>
        public override bool IsShowDelay
        {
            get { return this.isShowDelay; }
            set
            {
                if (this.isShowDelay == value)
                {
                    return;
                }
                this.isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        public override bool DelayIsError
        {
            get { return this.delayIsError; }
            set
            {
                if (this.delayIsError == value)
                {
                    return;
                }
                this.delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        /// <summary>
        /// Empty for this operation; multi-select and input-select rows do not affect visibility
        /// here.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Only the SimulatedKeyboardInput row drives visibility; a change reported by any other
        /// single-select row (for example MouseAction) falls through without touching any row.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // op.Type and item.Type are compared with static Equals, which boxes both sides and
            // matches them by enum value.
            if (Equals(LanguageKey.SimulatedKeyboardInput, item.Type))
            {
                // Reset step: every keyboard-related row is hidden first so that the branch below
                // only has to switch rows on. Without it, rows shown for an earlier choice would
                // stay visible after switching.
                foreach (AtomicOperationInfo op in Conventional)
                {
                    // Rows whose type is not in this list (ShowMouse, RightClickMoveToOpen and the
                    // SimulatedKeyboardInput selector itself) keep their current IsShow.
                    if (Equals(LanguageKey.KeyboardAction, op.Type) || Equals(LanguageKey.OperationType, op.Type) ||
                        Equals(LanguageKey.ActionHotKey, op.Type) || Equals(LanguageKey.CustomizeKey, op.Type) ||
                        Equals(LanguageKey.HotKeyType, op.Type) || Equals(LanguageKey.EnterText, op.Type))
                    {
                        op.IsShow = false;
                    }
                }

                // The Output reset only touches MouseCoordinates and Color; MouseAction, MouseType
                // and Fuzz are never hidden or shown by this method.
                foreach (AtomicOperationInfo op in Output)
                {
                    if (Equals(LanguageKey.MouseCoordinates, op.Type) || Equals(LanguageKey.Color, op.Type))
                    {
                        op.IsShow = false;
                    }
                }

                // Ids are compared as strings because the constructor builds each item Id with
                // LanguageKey.ToString(); renaming an enum member changes both sides together.
                if (item.Item.Id == LanguageKey.AShortcutKeyIsPressed.ToString())
                {
                    foreach (AtomicOperationInfo op in Conventional)
                    {
                        // A shortcut key brings back five rows, every reset row except EnterText.
                        if (Equals(LanguageKey.KeyboardAction, op.Type) || Equals(LanguageKey.OperationType, op.Type) ||
                            Equals(LanguageKey.ActionHotKey, op.Type) || Equals(LanguageKey.CustomizeKey, op.Type) ||
                            Equals(LanguageKey.HotKeyType, op.Type))
                        {
                            op.IsShow = true;
                        }
                    }
                }
                else if (item.Item.Id == LanguageKey.WordsInputted.ToString())
                {
                    foreach (AtomicOperationInfo op in Conventional)
                    {
                        // Typed words bring back all six reset rows, EnterText included.
                        if (Equals(LanguageKey.KeyboardAction, op.Type) || Equals(LanguageKey.OperationType, op.Type) ||
                            Equals(LanguageKey.ActionHotKey, op.Type) || Equals(LanguageKey.CustomizeKey, op.Type) ||
                            Equals(LanguageKey.HotKeyType, op.Type) || Equals(LanguageKey.EnterText, op.Type))
                        {
                            op.IsShow = true;
                        }
                    }
                }
                else if (item.Item.Id == LanguageKey.SpecialKeyIsPressed.ToString())
                {
                    // Example: choosing SpecialKeyIsPressed leaves CustomizeKey, OperationType and
                    // ActionHotKey visible. KeyboardAction, HotKeyType and EnterText stay hidden
                    // from the reset.
                    foreach (AtomicOperationInfo op in Conventional)
                    {
                        if (Equals(LanguageKey.CustomizeKey, op.Type) || Equals(LanguageKey.OperationType, op.Type) ||
                            Equals(LanguageKey.ActionHotKey, op.Type))
                        {
                            op.IsShow = true;
                        }
                    }

                    // Special keys are the only keyboard choice that brings back MouseCoordinates;
                    // Color stays hidden in this case.
                    foreach (AtomicOperationInfo op in Output)
                    {
                        if (Equals(LanguageKey.MouseCoordinates, op.Type))
                        {
                            op.IsShow = true;
                        }
                    }
                }
                else if (item.Item.Id == LanguageKey.MouseIsClicked.ToString())
                {
                    // A MouseIsClicked Id changes only the Output list: Color is shown again,
                    // while MouseCoordinates and all reset Conventional rows stay hidden.
                    foreach (AtomicOperationInfo op in Output)
                    {
                        if (Equals(LanguageKey.Color, op.Type))
                        {
                            op.IsShow = true;
                        }
                    }
                }
            }
        }

        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        public override void UpdateUI()
        {
        }

        /// <summary>
        /// Builds the default row set once per instance; every row and item is a new object, so
        /// instances never share row state.
        /// </summary>
        public UserInputAtomicOperation()
        {
           // Order matters to the view, since BindableCollection keeps insertion order: the
           // SimulatedKeyboardInput selector is first, followed by the rows it shows and hides.
           var cvlist = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo
                {
                    // IsCanUseVariable is false on this row, so its choice is one of the three
                    // fixed options below rather than a variable.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.SimulatedKeyboardInput,
                    Title = LanguageUtil.GetValue(LanguageKey.SimulatedKeyboardInput),
                    Tip = LanguageUtil.GetValue(LanguageKey.SimulatedKeyboardInputTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo()
                        {
                            // These three Ids are the values matched in SingleSelectChangedCmd;
                            // the MouseIsClicked branch there has no matching item in this list.
                            Id = LanguageKey.AShortcutKeyIsPressed.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.AShortcutKeyIsPressed),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.WordsInputted.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.WordsInputted),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.SpecialKeyIsPressed.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.SpecialKeyIsPressed),
                        },
                    },
                    IsCanUseVariable = false,
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.KeyboardAction,
                    Title = LanguageUtil.GetValue(LanguageKey.KeyboardAction),
                    Tip = LanguageUtil.GetValue(LanguageKey.KeyboardActionTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo()
                        {
                            // Each CanSingleInputSelect row offers the same two items, Down and
                            // Variable; KeyboardAction alone also gets a preset InputValue, the
                            // localized text for key A.
                            Id =LanguageKey.Down.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Down),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable),
                        },
                    },
                    InputValue = LanguageUtil.GetValue(LanguageKey.A),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.EnterText,
                    Title = LanguageUtil.GetValue(LanguageKey.EnterText),
                    Tip = LanguageUtil.GetValue(LanguageKey.EnterTextTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id =LanguageKey.Down.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Down),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable),
                        },
                    },
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.ShowMouse,
                    Title = LanguageUtil.GetValue(LanguageKey.ShowMouse),
                    Tip = LanguageUtil.GetValue(LanguageKey.ShowMouseTip),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.OperationType,
                    Title = LanguageUtil.GetValue(LanguageKey.OperationType),
                    Tip = LanguageUtil.GetValue(LanguageKey.SimulatedKeyboardConventionalOperationTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Down.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Down),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable),
                        },
                    },
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.ActionHotKey,
                    Title = LanguageUtil.GetValue(LanguageKey.ActionHotKey),
                    Tip = LanguageUtil.GetValue(LanguageKey.ActionHotKeyTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Down.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Down),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable),
                        },
                    },
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.RightClickMoveToOpen,
                    Title = LanguageUtil.GetValue(LanguageKey.RightClickMoveToOpen),
                    Tip = LanguageUtil.GetValue(LanguageKey.RightClickMoveToOpenTip),
                    IsChecked = true
                },
            };
            // Assigned to the field, not the Conventional property, so no change notification
            // fires during construction.
            conventional = cvlist;
            var outlist = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo
                {
                    // Every Output row is a single-select between Nothing and Variable;
                    // DefaultVariableType tells which variable kind a chosen variable should hold:
                    // Int for MouseAction and Fuzz, Point for MouseCoordinates, Color for Color.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.MouseAction,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseAction),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseActionTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Nothing.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Nothing),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id =LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable),
                        },
                    },
                    DefaultVariableType = VariableValueType.Int
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.MouseType,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseType),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseTypeTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Nothing.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Nothing),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id =LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable),
                        },
                    },
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.MouseCoordinates,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseCoordinates),
                    Tip = LanguageUtil.GetValue(LanguageKey.MouseCoordinatesTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Nothing.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Nothing),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id =LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable),
                        },
                    },
                    DefaultVariableType = VariableValueType.Point
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Color,
                    Title = LanguageUtil.GetValue(LanguageKey.Color),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Nothing.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Nothing),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id =LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable),
                        },
                    },
                    DefaultVariableType = VariableValueType.Color
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Fuzz,
                    Title = LanguageUtil.GetValue(LanguageKey.Fuzz),
                    Tip = LanguageUtil.GetValue(LanguageKey.FuzzTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Nothing.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Nothing),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id =LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable),
                        },
                    },
                    DefaultVariableType = VariableValueType.Int
                },
            };
            output = outlist;
            // Other holds a single free-text input row; nothing in SingleSelectChangedCmd changes
            // its visibility.
            other = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo
                {
                    // SingleInput rows have no Items, unlike every select row above.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.MouseMoveTrackTimeConsuming,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseMoveTrackTimeConsuming),
                },
            };
        }
    }
}
