/*
 * Describes a send-text action for the action editor. The constructor fills the Conventional list
 * with option rows and the Other list with one single-input row; it does not fill Advanced or
 * Output. Every collection and delay property raises a change notification only when the assigned
 * value differs from the stored one, so bound views are not refreshed for no-op assignments.
 * Picking an entry in a single-select row runs SingleSelectChangedCmd, which first hides three
 * count and timing rows and then shows again only the rows tied to the chosen entry. The other
 * command handlers and UpdateUI have empty bodies, so those events change nothing here.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class SendTextAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Main option rows built in the constructor. SingleSelectChangedCmd enumerates this list
        /// through the property, so replacing it with null would make that handler throw.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;

        /// <summary>
        /// Backing field for Advanced. The constructor never assigns it, so it keeps its default
        /// unless something sets the property.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;

        /// <summary>
        /// Backing field for Output. Like advanced, nothing in this class assigns it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output;

        private BindableCollection<AtomicOperationInfo> other;

        /// <summary>
        /// Delay is held as raw text. This class never parses or range-checks it.
        /// </summary>
        private string delay;

        private bool isDelay;

        private bool isShowDelay;

        /// <summary>
        /// Only stored and announced here. No code in this class sets it from the contents of
        /// delay.
        /// </summary>
        private bool delayIsError;

        public override ActionType ActionType => ActionType.SendText;

        /// <summary>
        /// Looked up through LanguageUtil on every read, so the text follows whatever language the
        /// utility currently returns.
        /// </summary>
        public override string Name => EfficiencyTool.Common.Utils.LanguageUtil.GetValue(LanguageKey.BottomBarHandleInputText);

        public override string Tip => EfficiencyTool.Common.Utils.LanguageUtil.GetValue(LanguageKey.NewCommandSendTextTip);

        public override string TutorialUrl => "https://docs.example/guide/how-to-use-windows-shortcuts.html";

        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return this.conventional; }
            set
            {
                // BindableCollection does not override Equals, so this is a reference check.
                // Assigning the same instance raises nothing, but a new collection with identical
                // items still raises a notification.
                if (object.Equals(this.conventional, value))
                {
                    return;
                }
                this.conventional = value;
                // The name is a plain string, so renaming the property without changing this
                // literal would leave bindings listening for a name that is never raised.
                this.OnPropertyChanged("Conventional");
            }
        }

        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get { return this.advanced; }
            set
            {
                if (object.Equals(this.advanced, value))
                {
                    return;
                }
                this.advanced = value;
                this.OnPropertyChanged("Advanced");
            }
        }

        public override BindableCollection<AtomicOperationInfo> Output
        {
            get { return this.output; }
            set
            {
                if (object.Equals(this.output, value))
                {
                    return;
                }
                this.output = value;
                this.OnPropertyChanged("Output");
            }
        }

        public override BindableCollection<AtomicOperationInfo> Other
        {
            get { return this.other; }
            set
            {
                if (object.Equals(this.other, value))
                {
                    return;
                }
                this.other = value;
                this.OnPropertyChanged("Other");
            }
        }
        public override string Delay
        {
            get { return this.delay; }
            set
            {
                // An ordinal comparison treats "10" and "10 " as different and raises a
                // notification, while assigning null over null does not.
                if (string.Equals(this.delay, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                this.delay = value;
                this.OnPropertyChanged("Delay");
            }
        }
        public override bool IsDelay
        {
            get { return this.isDelay; }
            set
            {
                if (this.isDelay == value)
                {
                    return;
                }
                this.isDelay = value;
                this.OnPropertyChanged("IsDelay");
            }
        }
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
                this.OnPropertyChanged("IsShowDelay");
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
                this.OnPropertyChanged("DelayIsError");
            }
        }
        /// <summary>
        /// Empty handler, so selections in multi-input rows have no side effects in this action.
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
        /// Row visibility depends on the entry chosen. The handler reads item.Item.Id, so a null
        /// item or a null Item throws.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Reset step. Without it, switching from one option to the other would leave the
            // previously shown rows visible next to the new ones.
            foreach (AtomicOperationInfo item2 in this.Conventional)
            {
                if (object.Equals(LanguageKey.LeftKeysCount, item2.Type) || object.Equals(LanguageKey.KeysCountInterval, item2.Type) || object.Equals(LanguageKey.MouseDuringDuration, item2.Type))
                {
                    item2.IsShow = false;
                }
            }
            // The match is on the Id string, which the constructor builds from the LanguageKey
            // name. An Id that matches neither branch leaves all three rows hidden.
            if (item.Item.Id == LanguageKey.AppWindowHotkeyRecord.ToString())
            {
                foreach (AtomicOperationInfo item2 in this.Conventional)
                {
                    if (object.Equals(LanguageKey.LeftKeysCount, item2.Type))
                    {
                        item2.IsShow = true;
                    }
                }
            }
            else if (item.Item.Id == LanguageKey.Enlargement.ToString())
            {
                // For example, choosing Enlargement shows the interval and duration rows, while
                // LeftKeysCount stays hidden from the reset above.
                foreach (AtomicOperationInfo item2 in this.Conventional)
                {
                    if (object.Equals(LanguageKey.KeysCountInterval, item2.Type) || (object.Equals(LanguageKey.MouseDuringDuration, item2.Type)))
                    {
                        item2.IsShow = true;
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
        /// Sets IsShow on none of the rows, so at first every row keeps whatever default
        /// AtomicOperationInfo gives it, until SingleSelectChangedCmd runs.
        /// </summary>
        public SendTextAtomicOperation()
        {
            this.conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo // 多筛选
                {
                    // Multi-select row offering a specified window or the current window.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.ImageEditCommonCatch,
                    Title = LanguageUtil.GetValue(LanguageKey.ImageEditCommonCatch),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The Id is the enum name as a string, and the Label is the localized
                            // text shown to the user.
                            Id = LanguageKey.SpecifyWindowInformation.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.SpecifyWindowInformation)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.CurrentWindow.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.CurrentWindow)
                        }
                    },
                    Tip = LanguageUtil.GetValue(LanguageKey.NewCommanderLeftMouseOptionRemark)
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type =LanguageKey.Option,
                    Title = LanguageUtil.GetValue(LanguageKey.Option),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // These two Ids must stay equal to the strings compared in
                            // SingleSelectChangedCmd, or choosing them will no longer reveal their
                            // dependent rows.
                            Id = LanguageKey.AppWindowHotkeyRecord.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.AppWindowHotkeyRecord)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Enlargement.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Enlargement)
                        }
                    },
                    Tip = LanguageUtil.GetValue(LanguageKey.NewCommanderOptionRemark),
                    IsCanUseVariable = false,
                },
                new AtomicOperationInfo // 单筛选
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.LeftKeysCount,
                    Title = LanguageUtil.GetValue(LanguageKey.LeftKeysCount),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The LeftKeysCount row starts at "0". The default value is stored as
                            // a string even though the default variable type is Number.
                            Id = LanguageKey.SpecifyWindowInformation.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.SpecifyWindowInformation)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.CurrentWindow.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.CurrentWindow)
                        }
                    },
                    Tip = LanguageUtil.GetValue(LanguageKey.NewClickLengthRemark),
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Number,
                },
                new AtomicOperationInfo // 单筛选
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.KeysCountInterval,
                    Title = LanguageUtil.GetValue(LanguageKey.KeysCountInterval),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Interval row, shown only for the Enlargement option, with a default
                            // of "50".
                            Id = LanguageKey.SpecifyWindowInformation.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.SpecifyWindowInformation)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.CurrentWindow.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.CurrentWindow)
                        }
                    },
                    Tip = LanguageUtil.GetValue(LanguageKey.KeysCountIntervalRemark),
                    InputValue = "50",
                    DefaultVariableType = VariableValueType.Number,
                },
                new AtomicOperationInfo // 单筛选
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MouseDuringDuration,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseDuringDuration),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Duration row, also shown only for Enlargement, with a default of
                            // "10".
                            Id = LanguageKey.SpecifyWindowInformation.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.SpecifyWindowInformation)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.CurrentWindow.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.CurrentWindow)
                        }
                    },
                    Tip = LanguageUtil.GetValue(LanguageKey.NewMouseDuringDurationRemark),
                    InputValue = "10",
                    DefaultVariableType = VariableValueType.Number,
                },
                new AtomicOperationInfo // 复选
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.MouseMoveToDestinationUseAnimation,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseMoveToDestinationUseAnimation),
                    Tip = LanguageUtil.GetValue(LanguageKey.NewMouseMoveToDestinationUseAnimationRemark)
                },
            };

            // Holds a single free-text input row keyed by ActTextCommanderDelayEachCommandHour.
            this.other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // SingleInput gives this row no item list and no default InputValue.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.ActTextCommanderDelayEachCommandHour,
                    Title = LanguageUtil.GetValue(LanguageKey.ActTextCommanderDelayEachCommandHour),
                }
            };
        }
    }
}
