/*
 * Describes a markdown message box step for the action editor: a localized name and tip, plus four
 * groups of configurable fields that the editor binds to. The constructor builds the Conventional,
 * Output and Other groups once and writes their backing fields directly, so no change
 * notifications fire during construction. Each overridden property raises OnPropertyChanged only
 * when the new value differs from the stored one. The command overrides and UpdateUI have empty
 * bodies, so selecting items in the bound lists does not change this object's own state.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class MarkDownMessageBoxAtomicOperation : AtomicOperationBase
    {
        #region BindableProperties
        /// <summary>
        /// Returns a fixed ActionType from the shared enum, the same for every instance of this
        /// class.
        /// </summary>
        public override ActionType ActionType => ActionType.ActualKey;

        /// <summary>
        /// The name is looked up through LanguageUtil on every read rather than cached, so a read
        /// after the language changes returns the new text.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.MarkdownMessageBox);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.MarkdownMessageBox_Tip);

        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Backing field for the main group of fields; the constructor fills it with five entries:
        /// icon, title, message, yes/no buttons and button text.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _Conventional;
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _Conventional;
            set
            {
                // The static object.Equals returns true for two nulls or the same instance, so
                // assigning the collection that is already held raises no notification. Changes to
                // the items inside the collection are reported by BindableCollection itself, not
                // by this setter.
                if (Equals(_Conventional, value))
                {
                    return;
                }
                _Conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// No code in this class assigns _Advanced, so Advanced reads null until a caller sets it.
        /// Bound views and other consumers must tolerate a null group.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _Advanced;
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _Advanced;
            set
            {
                if (Equals(_Advanced, value))
                {
                    return;
                }
                _Advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <summary>
        /// Holds a single entry that decides whether the dialog's return value is stored in a
        /// variable.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _Output;
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _Output;
            set
            {
                if (Equals(_Output, value))
                {
                    return;
                }
                _Output = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        /// <summary>
        /// Holds the delay-after-execution input that the constructor creates.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _Other;
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _Other;
            set
            {
                if (Equals(_Other, value))
                {
                    return;
                }
                _Other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        private string _Delay;
        public override string Delay
        {
            get => _Delay;
            set
            {
                // The ordinal comparison is exact and case-sensitive, so "10" and "10 " count as
                // different values and raise a notification. Two null values compare equal and
                // raise none.
                if (string.Equals(_Delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        /// <summary>
        /// Starts false because the constructor never sets it.
        /// </summary>
        private bool _IsDelay;
        public override bool IsDelay
        {
            get => _IsDelay;
            set
            {
                if (_IsDelay == value)
                {
                    return;
                }
                _IsDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        /// <summary>
        /// The constructor sets the backing field to true directly, so views see true on their
        /// first read without any change event being raised.
        /// </summary>
        private bool _IsShowDelay;
        public override bool IsShowDelay
        {
            get => _IsShowDelay;
            set
            {
                if (_IsShowDelay == value)
                {
                    return;
                }
                _IsShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        /// <summary>
        /// Starts false. Only external assignment changes it, because nothing in this class writes
        /// it after construction.
        /// </summary>
        private bool _DelayIsError;
        public override bool DelayIsError
        {
            get => _DelayIsError;
            set
            {
                if (_DelayIsError == value)
                {
                    return;
                }
                _DelayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }
        #endregion

        #region Command
        /// <summary>
        /// This override and the selection and button handlers below it have empty bodies, so a
        /// selection in any field group reaches no logic in this class.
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
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// Empty, so a call to refresh the UI has no effect on this operation's state.
        /// </summary>
        public override void UpdateUI()
        {
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Built fresh for each instance, so each operation owns its own collections and item
        /// objects and no instances share them.
        /// </summary>
        public MarkDownMessageBoxAtomicOperation()
        {
            _Conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // A single-select field with two icon choices. IsCanUseVariable is explicitly
                    // false here, so this entry cannot take a variable in place of a fixed choice.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.MessageBoxIconType,
                    Title = LanguageUtil.GetValue(LanguageKey.MessageBoxIconType),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Id stores the enum member's name, for example "Info", while Label
                            // holds the localized text. This keeps the stored id the same whatever
                            // display language is active.
                            Id = LanguageKey.Info.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Info)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Warning.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Warning)
                        },
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.Title,
                    Title = LanguageUtil.GetValue(LanguageKey.Title),
                    Tip = LanguageUtil.GetValue(LanguageKey.TitleCanUseVariableTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The Title field offers the same two items as the Message and
                            // ButtonText fields: Close and Variable. It is the only one of the
                            // three that uses the multiple-input-select template.
                            Id = LanguageKey.Close.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Close)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Message,
                    Title = LanguageUtil.GetValue(LanguageKey.Message),
                    Tip = LanguageUtil.GetValue(LanguageKey.MessageCanUseVariableTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Message uses the single-input-select template with a tip saying a
                            // variable can be used, and it does not set IsCanUseVariable.
                            Id = LanguageKey.Close.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Close)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ButtonYesNo,
                    Title = LanguageUtil.GetValue(LanguageKey.ButtonYesNo),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Yes and No are the only two choices for the button setup. Like the
                            // icon field, this entry turns off variable use.
                            Id = LanguageKey.Yes.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        },
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.ButtonText,
                    Title = LanguageUtil.GetValue(LanguageKey.ButtonText),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The ButtonText field has no Tip, unlike the Title and Message
                            // fields.
                            Id = LanguageKey.Close.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Close)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                    }
                },
            };
            // Output is the only group that sets DefaultVariableType. It is set to Int, so a
            // variable chosen to hold the dialog's return value defaults to an integer.
            _Output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The None item lets the return value be discarded, and the Variable item
                    // sends it to a variable.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.DialogReturnValueToVariable,
                    Title = LanguageUtil.GetValue(LanguageKey.DialogReturnValueToVariable),
                    Tip = LanguageUtil.GetValue(LanguageKey.DialogReturnValueToVariable_Tip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The None id is the enum name, so code that checks which item is
                            // selected compares against the same string that
                            // LanguageKey.None.ToString() produces.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                    },
                    DefaultVariableType = VariableValueType.Int
                },
            };
            // Other contains only the delay input. It has no Items list, because a SingleInput
            // template takes free text rather than a choice.
            _Other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The key's name says the value is in milliseconds. Its text is held as a
                    // string and is not validated anywhere in this class.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.DelayAfterCommandExecutionMillisecond,
                    Title = LanguageUtil.GetValue(LanguageKey.DelayAfterCommandExecutionMillisecond)
                },
            };

            // Assigned after the collections are built and through the field rather than the
            // property, so no PropertyChanged event fires for it during construction.
            _IsShowDelay = true;
        }
        #endregion
    }
}
