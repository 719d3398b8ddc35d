/*
 * Defines the editor model for a run-script action, holding the option groups that the action
 * editor shows. The constructor fills the Conventional, Output and Other groups directly into
 * their backing fields. Each public property raises a change notification only when its value
 * actually changes. SingleSelectChangedCmd is the only handler with behaviour: when the
 * Conventional group's choice changes, it shows the SendKey and Char groups if that choice is
 * Manual and hides them otherwise. Every other selection or button handler is left empty.
 */
using System;
using System.Linq;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 运行脚本
    /// </summary>
    public class RunScriptAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Tells the editor which kind of action this operation edits.
        /// </summary>
        public override ActionType ActionType => ActionType.RunScript;

        /// <summary>
        /// Name and Tip are looked up through LanguageUtil on every read rather than cached in a
        /// field.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.RunScript);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.RunScriptTip);

        /// <summary>
        /// A fixed tutorial link returned as a constant string; unlike Name and Tip, it does not go
        /// through LanguageUtil.
        /// </summary>
        public override string TutorialUrl => "https://www.vendor.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// The main list of option groups bound by the editor. A new collection raises a change
        /// only when Equals reports a different object. ObservableCollection-based types use
        /// reference equality, so adding or removing items in place raises CollectionChanged on the
        /// collection but not a change for this property.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            set
            {
                if (Equals(_conventional, value)) return;
                _conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// Uses the same guarded setter as Conventional. The constructor never fills this field.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _advanced;
            set
            {
                if (Equals(_advanced, value)) return;
                _advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <summary>
        /// Holds the group that chooses where the result goes. It raises a change only when a
        /// different collection instance is assigned.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _output;
            set
            {
                if (Equals(_output, value)) return;
                _output = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        /// <summary>
        /// Holds the free-input group. It uses the same replace-and-notify rule as the other
        /// collections.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _other;
            set
            {
                if (Equals(_other, value)) return;
                _other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        /// <summary>
        /// Compares ordinally, so any difference in characters or case counts as a change. For
        /// example, "1s" and "1S" differ, while two equal strings raise nothing.
        /// </summary>
        public override string Delay
        {
            get => _delay;
            set
            {
                if (string.Equals(_delay, value, StringComparison.Ordinal)) return;
                _delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        /// <summary>
        /// A plain boolean with change notification. Setting the same value again is ignored, so
        /// the view sees no extra notification.
        /// </summary>
        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                if (_isDelay == value) return;
                _isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        /// <summary>
        /// Follows the same rule as IsDelay: a notification is raised only on a real change.
        /// </summary>
        public override bool IsShowDelay
        {
            get => _isShowDelay;
            set
            {
                if (_isShowDelay == value) return;
                _isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        /// <summary>
        /// Another boolean with guarded notification. This class never sets it, so its value comes
        /// from whoever binds or assigns it.
        /// </summary>
        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                if (_delayIsError == value) return;
                _delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        /// <summary>
        /// These backing fields are written directly by the constructor. That skips the setters, so
        /// building the groups raises no property notifications.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;

        private BindableCollection<AtomicOperationInfo> _advanced;

        private BindableCollection<AtomicOperationInfo> _output;

        private BindableCollection<AtomicOperationInfo> _other;

        private string _delay;

        private bool _isDelay;

        private bool _isShowDelay;

        private bool _delayIsError;

        /// <summary>
        /// Part of the handler set required by the base class. This operation takes no action when
        /// a multiple-input selection changes.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// No behaviour is attached to single-input selection changes here.
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Called when an option in a single-select group changes, with item.Item being the chosen
        /// entry. Both item and item.Item are dereferenced without a check, so they must be
        /// non-null. The method first finds the group that owns the entry, then changes visibility
        /// only if that group is Conventional.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // The owning group is found by matching Id strings, not by object reference.
            AtomicOperationInfo atomicOperationInfo = null;
            // Groups are scanned in the order the constructor added them, and the first group
            // containing the Id wins. For example, "Normal" exists in both RunApp and WindowStyle.
            // Because RunApp comes first, choosing Normal under WindowStyle resolves to RunApp.
            // "Manual" exists only in the Conventional group, so it always resolves there.
            foreach (var m in Conventional)
            {
                // FirstOrDefault returns null when no entry in this group has the Id, so the loop
                // moves on to the next group.
                if (m.Items.FirstOrDefault(x => x.Id == item.Item.Id) != null)
                {
                    atomicOperationInfo = m;
                    // Stopping at the first match is what makes group order decide ownership for
                    // shared Ids.
                    break;
                }
            }

            // Equals boxes both enum values and compares them by value. Selections that resolve to
            // any other group, or to no group, leave visibility unchanged.
            if (atomicOperationInfo != null && Equals(LanguageKey.Conventional, atomicOperationInfo.Type))
            {
                // SendKey and Char are both set from the same test, so they are always shown or
                // hidden together. Choosing Manual sets both to visible; choosing Copy, Paste or
                // any other Conventional option hides both. First throws if either group is
                // removed from Conventional, so both must stay in the list.
                Conventional.First(x => Equals(LanguageKey.SendKey, x.Type)).IsShow =
                    item.Item.Id == LanguageKey.Manual.ToString();
                Conventional.First(x => Equals(LanguageKey.Char, x.Type)).IsShow =
                    item.Item.Id == LanguageKey.Manual.ToString();
            }
        }

        /// <summary>
        /// No behaviour for multiple-select changes in this operation.
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Button clicks in this operation's groups have no effect here.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// There is no extra view state to refresh, so this is empty.
        /// </summary>
        public override void UpdateUI()
        {
        }

        /// <summary>
        /// Builds every group once. Titles, tips and labels are resolved through LanguageUtil at
        /// this point and stored as plain strings. The order of groups in Conventional matters,
        /// because SingleSelectChangedCmd uses that order to decide which group owns an Id.
        /// </summary>
        public RunScriptAtomicOperation()
        {
            _conventional = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo
                {
                    // The first group in the scan order. Its ManualInput and Clipboard Ids are
                    // also used by later groups, so a selection with either Id resolves here
                    // first.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.StartMode,
                    Title = LanguageUtil.GetValue(LanguageKey.StartMode),
                    Tip = LanguageUtil.GetValue(LanguageKey.None),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Each item's Id is the enum member's name, produced by ToString. That
                            // is the string SingleSelectChangedCmd compares against item.Item.Id.
                            Id = LanguageKey.ManualInput.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ManualInput)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Clipboard.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Clipboard)
                        },
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Conventional,
                    Title = LanguageUtil.GetValue(LanguageKey.Conventional),
                    Tip = LanguageUtil.GetValue(LanguageKey.ConventionalTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // These are the options of the Conventional group. Manual is the only
                            // option that makes SendKey and Char visible. IsCanUseVariable is
                            // false, so this group is marked as not accepting variables.
                            Id = LanguageKey.Copy.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Copy)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Paste.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Paste)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Locking.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Locking)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.WakeupTheScreen.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.WakeupTheScreen)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.MoveToTrash.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.MoveToTrash)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.OpenApp.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.OpenApp)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.CloseFloatButton.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.CloseFloatButton)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Manual.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        }
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.SendKey,
                    Title = LanguageUtil.GetValue(LanguageKey.SendKey),
                    Tip = LanguageUtil.GetValue(LanguageKey.SendKeyTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // This group's visibility is driven by the Conventional choice. Its
                            // two Ids match StartMode's, so its own selections never resolve to
                            // this group.
                            Id = LanguageKey.ManualInput.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ManualInput)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Clipboard.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Clipboard)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.RunApp,
                    Title = LanguageUtil.GetValue(LanguageKey.RunApp),
                    Tip = LanguageUtil.GetValue(LanguageKey.RunAppTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Normal is the first option here and is shared with WindowStyle.
                            // Because this group comes earlier in the list, it claims that Id in
                            // the owner search.
                            Id = LanguageKey.Normal.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Normal)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Notepad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Notepad)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Calculator.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Calculator)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Explorer.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Explorer)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Cmd.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Cmd)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.PowerShell.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.PowerShell)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.TaskManager.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.TaskManager)
                        }
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Char,
                    Title = LanguageUtil.GetValue(LanguageKey.Char),
                    Tip = LanguageUtil.GetValue(LanguageKey.CharTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Char is shown and hidden together with SendKey. It offers the same
                            // two input sources as SendKey.
                            Id = LanguageKey.ManualInput.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ManualInput)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Clipboard.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Clipboard)
                        }
                    },
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.WindowStyle,
                    Title = LanguageUtil.GetValue(LanguageKey.WindowStyle),
                    Tip = LanguageUtil.GetValue(LanguageKey.WindowStyleTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // WindowStyle has a single option whose Id is also used in RunApp. As
                            // traced above, selecting it resolves to RunApp and changes no
                            // visibility.
                            Id = LanguageKey.Normal.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Normal)
                        }
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Arguments,
                    Title = LanguageUtil.GetValue(LanguageKey.Arguments),
                    Tip = LanguageUtil.GetValue(LanguageKey.ArgumentsTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Arguments accepts either typed input or the clipboard, using the
                            // same shared Ids as StartMode.
                            Id = LanguageKey.ManualInput.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ManualInput)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Clipboard.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Clipboard)
                        }
                    },
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.AnalyzeRunCharOrSendKeyResult,
                    Title = LanguageUtil.GetValue(LanguageKey.AnalyzeRunCharOrSendKeyResult),
                    Tip = LanguageUtil.GetValue(LanguageKey.AnalyzeRunCharOrSendKeyResultTip),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.EnableCommand,
                    Title = LanguageUtil.GetValue(LanguageKey.EnableCommand),
                    Tip = LanguageUtil.GetValue(LanguageKey.EnableCommandTip),
                },
            };

            // Output is a separate collection that SingleSelectChangedCmd never scans. Its
            // Clipboard Id therefore cannot affect the SendKey or Char visibility.
            _output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // Offers two choices, No or Clipboard.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.OutputResult,
                    Title = LanguageUtil.GetValue(LanguageKey.OutputResult),
                    Tip = LanguageUtil.GetValue(LanguageKey.OutputResultTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Clipboard.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Clipboard)
                        }
                    }
                }
            };

            // Other holds one group with no item list, just a single free-text input titled by the
            // Other key.
            _other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.Other,
                    Title = LanguageUtil.GetValue(LanguageKey.Other)
                },
            };
        }
    }
}
