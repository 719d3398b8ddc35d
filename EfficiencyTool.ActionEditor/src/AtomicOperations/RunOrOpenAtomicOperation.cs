/*
 * Describes one editor action for running a program or opening a file or link. It supplies the
 * action's type, its localized name and tip, a tutorial address, and four groups of field
 * descriptors for the editor to show: conventional launch inputs, advanced inputs, output
 * variables and a drop-file input. The constructor fills those groups once. Every property setter
 * returns early when the value is unchanged and otherwise stores it and raises a change
 * notification. The selection and button hooks all have empty bodies, so the class holds data and
 * does no work when the user interacts with it.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Holds fixed field layouts rather than runtime logic. The constructor builds the groups, and
    /// the inherited overrides expose them with change notification.
    /// </summary>
    public class RunOrOpenAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Links this action to the OpenLinkOrExcute member of ActionType, spelled as the enum
        /// declares it.
        /// </summary>
        public override ActionType ActionType => ActionType.OpenLinkOrExcute;
        /// <summary>
        /// Expression-bodied, so LanguageUtil.GetValue runs on every read and returns the text for
        /// whatever language is current at that moment. The titles built in the constructor work
        /// differently.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.RunOrOpen);
        /// <summary>
        /// Re-read on every access like Name, using the RunOrOpenTip key.
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.RunOrOpenTip);
        /// <summary>
        /// A fixed, unlocalized address that is the same on every read.
        /// </summary>
        public override string TutorialUrl => "https://docs.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Backing store for the first group. The constructor assigns it directly, so building it
        /// raises no change notification.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get
            {
                return conventional;
            }

            set
            {
                // The static object.Equals returns true when both sides are the same instance or
                // both are null. Assigning the current collection again therefore raises nothing.
                if (Equals(conventional, value))
                {
                    return;
                }
                conventional = value;
                // nameof keeps the notified name in step with the property if it is renamed. A
                // different collection instance always gets here, even if its contents match.
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// Backing store for the advanced group. It follows the same assign-once-in-constructor
        /// pattern as conventional.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get
            {
                return advanced;
            }

            set
            {
                // The same reference check as Conventional, so only a new instance or a change to
                // or from null notifies.
                if (Equals(advanced, value))
                {
                    return;
                }
                advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <summary>
        /// Backing store for the output descriptors, whose choices offer NewVariable or Variable.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output;
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get
            {
                return output;
            }

            set
            {
                // An unchanged instance returns before any notification.
                if (Equals(output, value))
                {
                    return;
                }
                output = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        /// <summary>
        /// Backing store for the one-entry group holding the drop-file input.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other;
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get
            {
                return other;
            }

            set
            {
                // An unchanged instance returns before notifying.
                if (Equals(other, value))
                {
                    return;
                }
                other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        /// <summary>
        /// Delay is kept as raw text. Nothing in this class parses it, and it starts as null.
        /// </summary>
        private string delay;
        public override string Delay
        {
            get
            {
                return delay;
            }
            set
            {
                // Ordinal comparison is case- and culture-sensitive per character, so "5" and "05"
                // count as different and both notify. Null equals null, so clearing an
                // already-null delay does nothing.
                if (string.Equals(delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        /// <summary>
        /// Starts false. The setter notifies only on a real flip of the flag.
        /// </summary>
        private bool isDelay;
        public override bool IsDelay
        {
            get
            {
                return isDelay;
            }
            set
            {
                if (isDelay == value)
                {
                    return;
                }
                isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        /// <summary>
        /// Starts false at the field, but the constructor sets it to true.
        /// </summary>
        private bool isShowDelay;
        public override bool IsShowDelay
        {
            get
            {
                return isShowDelay;
            }
            set
            {
                // Rewriting the same boolean returns early, so bindings see no duplicate
                // notifications.
                if (isShowDelay == value)
                {
                    return;
                }
                isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        /// <summary>
        /// Starts false. This class never sets it, so its value comes only from callers of the
        /// setter.
        /// </summary>
        private bool delayIsError;
        public override bool DelayIsError
        {
            get
            {
                return delayIsError;
            }
            set
            {
                // Only a change of the flag raises a notification.
                if (delayIsError == value)
                {
                    return;
                }
                delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        /// <summary>
        /// Assigns the backing fields directly instead of going through the setters, so no
        /// PropertyChanged fires while the object is being built. Every Title, Tip and Label string
        /// is looked up once here and keeps that text even after a later language change.
        /// </summary>
        public RunOrOpenAtomicOperation()
        {
            // Seven conventional entries, in display order: file path, start directory, arguments,
            // shortcut, key value, environment variables (the only multiple-input one) and a
            // run-in-background checkbox.
            conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // Type holds the LanguageKey that identifies the field, while Title is only
                    // the localized caption shown for it.
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Path,
                    Title = LanguageUtil.GetValue(LanguageKey.FilePath),
                    Tip = LanguageUtil.GetValue(LanguageKey.RunOrOpenFilePathTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The Id and Label come from different keys. The Id is the enum-name
                            // text of NUMBER753_KeyBroad, and the Label is the localized Manual
                            // text.
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.StartPath,
                    Title = LanguageUtil.GetValue(LanguageKey.DirectoryPath),
                    Tip = LanguageUtil.GetValue(LanguageKey.RunOrOpenDefaultDirectoryTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The start-directory entry uses the same two-choice pair as the file
                            // path, with the same NUMBER753_KeyBroad Id on the manual choice.
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.StartOption,
                    Title = LanguageUtil.GetValue(LanguageKey.Arguments),
                    Tip = LanguageUtil.GetValue(LanguageKey.RunOrOpenArgumentsTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The arguments entry offers four choices: manual, Variable, Text and
                            // Hot. Each Id is the enum name, for example
                            // LanguageKey.Text.ToString() gives "Text".
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Text.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Text)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Hot.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Hot)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Shortcut,
                    Title = LanguageUtil.GetValue(LanguageKey.Shortcut),
                    Tip = LanguageUtil.GetValue(LanguageKey.RunOrOpenShortcutTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // From the shortcut entry on, the manual choice's Id is
                            // LanguageKey.Manual's name rather than NUMBER753_KeyBroad's.
                            Id = LanguageKey.Manual.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Text.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Text)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Hot.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Hot)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.KeyValue,
                    Title = LanguageUtil.GetValue(LanguageKey.KeyValue),
                    Tip = LanguageUtil.GetValue(LanguageKey.RunOrOpenKeyValueTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The key-value entry offers only the manual and Variable choices.
                            Id = LanguageKey.Manual.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.EnvironmentVariable,
                    Title = LanguageUtil.GetValue(LanguageKey.EnvironmentVariable),
                    Tip = LanguageUtil.GetValue(LanguageKey.RunOrOpenEnvironmentVariableTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The environment-variable entry is the only one built as
                            // CanMultipleInputSelect. It still offers just the manual and Variable
                            // choices.
                            Id = LanguageKey.Manual.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.RunAtBackground,
                    Title = LanguageUtil.GetValue(LanguageKey.RunAtBackground),
                    Tip = LanguageUtil.GetValue(LanguageKey.RunOrOpenRunAtBackgroundTip),
                    IsChecked = true
                }
            };
            // Four advanced entries: window title, process name, class name and counter. All are
            // single-input selects.
            advanced = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo
                {
                    // The window-title entry has two choices. Like every entry except process
                    // name, it leaves DefaultVariableType unset.
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.WindowTitle,
                    Title = LanguageUtil.GetValue(LanguageKey.WindowTitle),
                    Tip = LanguageUtil.GetValue(LanguageKey.RunOrOpenWindowTitleTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Manual.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.ProcessName,
                    Title = LanguageUtil.GetValue(LanguageKey.ProcessName),
                    Tip = LanguageUtil.GetValue(LanguageKey.RunOrOpenProcessNameTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The process-name entry offers four choices and is the only advanced
                            // entry that sets DefaultVariableType, choosing Integer.
                            Id = LanguageKey.Manual.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Text.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Text)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Hot.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Hot)
                        }
                    },
                    DefaultVariableType = VariableValueType.Integer
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.ClassName,
                    Title = LanguageUtil.GetValue(LanguageKey.ClassName),
                    Tip = LanguageUtil.GetValue(LanguageKey.RunOrOpenClassNameTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The class-name entry follows the two-choice manual/Variable pattern.
                            Id = LanguageKey.Manual.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Counter,
                    Title = LanguageUtil.GetValue(LanguageKey.Counter),
                    Tip = LanguageUtil.GetValue(LanguageKey.CounterTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The counter entry takes its tip from the shared CounterTip key
                            // rather than a RunOrOpen-prefixed one.
                            Id = LanguageKey.Manual.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                }
            };
            // Five output entries, all SingleSelect. Each offers NewVariable or Variable, so a
            // result is either stored in a new variable or written into an existing one.
            output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The process-id output defaults new variables to Integer.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ProcessId,
                    Title = LanguageUtil.GetValue(LanguageKey.ProcessId),
                    Tip = LanguageUtil.GetValue(LanguageKey.GetProcessIdTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The NewVariable choice is listed first in every output entry.
                            Id = LanguageKey.NewVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.NewVariable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.Integer
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Message,
                    Title = LanguageUtil.GetValue(LanguageKey.Message),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The message output sets no Tip and defaults new variables to
                            // Boolean.
                            Id = LanguageKey.NewVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.NewVariable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.Boolean
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ProcessManagerName,
                    Title = LanguageUtil.GetValue(LanguageKey.ProcessManagerName),
                    Tip = LanguageUtil.GetValue(LanguageKey.RunOrOpenProcessManagerNameTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The process-manager-name output defaults to Boolean, like the
                            // message entry.
                            Id = LanguageKey.NewVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.NewVariable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },
                    DefaultVariableType = VariableValueType.Boolean
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.WindowHandle,
                    Title = LanguageUtil.GetValue(LanguageKey.WindowHandle),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The window-handle output has neither a Tip nor a
                            // DefaultVariableType.
                            Id = LanguageKey.NewVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.NewVariable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ProcessPath,
                    Title = LanguageUtil.GetValue(LanguageKey.ProcessPath),
                    Tip = LanguageUtil.GetValue(LanguageKey.ProcessPathTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The process-path output leaves DefaultVariableType unset and keeps
                            // the two-choice pattern.
                            Id = LanguageKey.NewVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.NewVariable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                }
            };
            // A single entry that has no Items collection and no Tip, since a SingleInput entry
            // takes plain input with no choice list.
            other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The drop-file entry is the only SingleInput descriptor in the whole layout.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.OnDropFile,
                    Title = LanguageUtil.GetValue(LanguageKey.OnDropFile)
                }
            };
            // Written to the field rather than the property, so the delay area starts visible
            // without raising a notification during construction.
            isShowDelay = true;
        }

        /// <summary>
        /// The body is empty, so a change of choice on the environment-variable entry does no extra
        /// work in this class.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Empty, so choice changes on any of the single-input-select entries trigger nothing here.
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Empty, so picking NewVariable or Variable on an output entry does nothing further in
        /// this class.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Empty. None of this class's entries is built as a multiple select.
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Empty. None of this class's entries defines a button.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// Empty, so a call here changes none of this class's groups or delay state.
        /// </summary>
        public override void UpdateUI()
        {
        }
    }
}
