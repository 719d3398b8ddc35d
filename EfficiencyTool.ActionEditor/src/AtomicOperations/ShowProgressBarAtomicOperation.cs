/*
 * Models the editor side of an action that shows a progress bar: its action kind, localized name
 * and tip, and the option lists the editor binds to. The constructor fills three of the four
 * option groups: Conventional starts with a progress-bar mode choice followed by font, position,
 * thickness and font-size options, Output holds one font choice, and Other holds a message input,
 * while Advanced stays null. Each bindable property raises a change notification only when its
 * value actually changes. When a mode is picked, SingleSelectChangedCmd shows or hides options in
 * Conventional and Output according to the chosen item's Id; the other command hooks and UpdateUI
 * do nothing.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    //显示进度条
    public class ShowProgressBarAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Fixed kind that ties this editor model to the progress-bar action.
        /// </summary>
        public override ActionType ActionType => ActionType.ShowProgressBar;

        /// <summary>
        /// Expression-bodied, so the localized text is looked up again on every read rather than
        /// cached.
        /// </summary>
        public override String Name => LanguageUtil.GetValue(LanguageKey.ProgressBar);

        public override String Tip => LanguageUtil.GetValue(LanguageKey.ProgressBar_Tip);

        public override String TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Backing field assigned directly in the constructor, so building the initial list raises
        /// no notification.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;

        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return _conventional; }
            set
            {
                // Equals here compares list references, so assigning the same collection again is
                // ignored and no notification goes out; changing items inside the list is not
                // reported by this setter.
                if (Equals(_conventional, value))
                    return;
                _conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// Never assigned in the constructor, so Advanced is null until something sets it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;

        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get { return _advanced; }
            set
            {
                if (Equals(_advanced, value))
                    return;
                _advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        private BindableCollection<AtomicOperationInfo> _output;

        public override BindableCollection<AtomicOperationInfo> Output
        {
            get { return _output; }
            set
            {
                // Setting Output to null is allowed here, but SingleSelectChangedCmd then throws
                // when it iterates the list.
                if (Equals(_output, value))
                    return;
                _output = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        private BindableCollection<AtomicOperationInfo> _other;

        public override BindableCollection<AtomicOperationInfo> Other
        {
            get { return _other; }
            set
            {
                if (Equals(_other, value))
                    return;
                _other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        //延迟
        private String _delay;

        public override String Delay
        {
            get { return _delay; }
            set
            {
                // Ordinal comparison, so values differing only in case or culture-specific form
                // still count as a change and notify.
                if (String.Equals(_delay, value, StringComparison.Ordinal))
                    return;
                _delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        //是否延迟
        private Boolean _isDelay;

        public override Boolean IsDelay
        {
            get { return _isDelay; }
            set
            {
                // Same guard pattern as the other properties: an unchanged value produces no
                // PropertyChanged event.
                if (_isDelay == value)
                    return;
                _isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        //是否显示延迟
        private Boolean _isShowDelay;

        public override Boolean IsShowDelay
        {
            get { return _isShowDelay; }
            set
            {
                // The constructor sets this to true through the field, so the first notification
                // comes only from a later change.
                if (_isShowDelay == value)
                    return;
                _isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        //延迟是否错误
        private Boolean _delayIsError;

        public override Boolean DelayIsError
        {
            get { return _delayIsError; }
            set
            {
                // Only stores the flag and notifies; nothing in this class sets it.
                if (_delayIsError == value)
                    return;
                _delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        /// <summary>
        /// This hook and the input-select hook below have empty bodies, so these selection events
        /// change nothing for this action.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Only the mode choice drives visibility; a selection in any other single-select
            // option leaves every option as it is.
            if (LanguageKey.Type_Progress_Bar != item.Type)
            {
                return;
            }

            // Options whose Type is not matched below, including the mode choice itself, keep
            // their current IsShow.
            foreach (AtomicOperationInfo option in Conventional)
            {
                switch (option.Type)
                {
                    case LanguageKey.Thickness:
                    case LanguageKey.FontSize:
                        // item.Item must be non-null here, because its Id is read without a check.
                        // Ids are enum names produced by ToString, matching those given to the
                        // mode items in the constructor.
                        option.IsShow = LanguageKey.Number.ToString() == item.Item.Id;
                        break;
                    case LanguageKey.Font:
                        // Font is the one Conventional option kept for two modes. Picking
                        // RemainTimeTime shows Font but hides Thickness, FontSize and Position;
                        // picking Number shows all four.
                        option.IsShow = LanguageKey.Number.ToString() == item.Item.Id ||
                                        LanguageKey.RemainTimeTime.ToString() == item.Item.Id;
                        break;
                    case LanguageKey.Position:
                        option.IsShow = LanguageKey.Number.ToString() == item.Item.Id;
                        break;
                }
            }

            foreach (AtomicOperationInfo option in Output)
            {
                switch (option.Type)
                {
                    case LanguageKey.Font:
                        // Shown only for EndTime, so picking EndTime hides the four Conventional
                        // options and shows this one, while Number or RemainTimeTime hide it.
                        option.IsShow =
                            LanguageKey.EndTime.ToString() == item.Item.Id;
                        break;
                }
            }
        }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Buttons have no effect for this action.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// Nothing is refreshed here, so visibility changes only through SingleSelectChangedCmd.
        /// </summary>
        public override void UpdateUI()
        {
        }

        public ShowProgressBarAtomicOperation()
        {
            // The constructor does not set IsShow or call SingleSelectChangedCmd, so the options
            // start with whatever visibility AtomicOperationInfo gives by default until a mode is
            // picked.
            _conventional = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    // Mode choice with three items; their Id strings are what
                    // SingleSelectChangedCmd compares against. Variables are turned off for this
                    // option.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Type_Progress_Bar,
                    Title = LanguageUtil.GetValue(LanguageKey.Type_Progress_Bar),
                    Tip = LanguageUtil.GetValue(LanguageKey.Type_Progress_Bar_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // EndTime, Number and RemainTimeTime are the only Ids that
                            // SingleSelectChangedCmd reacts to.
                            Id = LanguageKey.EndTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.EndTime),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Number.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Number),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.RemainTimeTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.RemainTimeTime),
                        },
                    },
                    IsCanUseVariable = false,
                },
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Font,
                    Title = LanguageUtil.GetValue(LanguageKey.Font),
                    Tip = LanguageUtil.GetValue(LanguageKey.Font_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // Font input starts at "0" and defaults to a single-text variable.
                            Id = LanguageKey.Microsoft.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Microsoft),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.AndyType.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.AndyType),
                        },
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.SingleText,
                },
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Position,
                    Title = LanguageUtil.GetValue(LanguageKey.Position),
                    Tip = LanguageUtil.GetValue(LanguageKey.Position_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // Position offers the same two items as Font but sets neither an
                            // InputValue nor a DefaultVariableType.
                            Id = LanguageKey.Microsoft.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Microsoft),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.AndyType.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.AndyType),
                        },
                    },
                },
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Thickness,
                    Title = LanguageUtil.GetValue(LanguageKey.Thickness),
                    Tip = LanguageUtil.GetValue(LanguageKey.Thickness_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // Thickness starts at "0" like Font, but its variable type is a single
                            // number.
                            Id = LanguageKey.Microsoft.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Microsoft),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.AndyType.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.AndyType),
                        },
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.SingleNumber,
                },
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.FontSize,
                    Title = LanguageUtil.GetValue(LanguageKey.FontSize),
                    Tip = LanguageUtil.GetValue(LanguageKey.FontSize_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // FontSize sets no InputValue or DefaultVariableType.
                            Id = LanguageKey.Microsoft.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Microsoft),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.AndyType.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.AndyType),
                        },
                    },
                },
            };

            // Single output choice whose visibility depends only on whether EndTime is the chosen
            // mode.
            _output = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Font,
                    Title = LanguageUtil.GetValue(LanguageKey.Font),
                    Tip = LanguageUtil.GetValue(LanguageKey.Font_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // Unlike the Conventional options, this list starts with a
                            // RemainTimeName item.
                            Id = LanguageKey.RemainTimeName.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.RemainTimeName),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.AndyType.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.AndyType),
                        },
                    },
                    DefaultVariableType = VariableValueType.SingleText,
                },
            };
            _other = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    // Free-text message input; it has no Tip, and no visibility rule touches it.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.Message,
                    Title = LanguageUtil.GetValue(LanguageKey.Message),
                },
            };
            //显示延迟
            _isShowDelay = true;
        }
    }
}
