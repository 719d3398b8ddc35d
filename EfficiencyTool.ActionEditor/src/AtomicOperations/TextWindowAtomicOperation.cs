/*
 * Defines an editor operation of the TextWindow action type as a view model whose bindable option
 * groups describe the controls the editor shows. The constructor fills Conventional with three
 * groups (shortcut keys, text and action window) and Other with one application input. It does not
 * set Advanced or Output. Each property setter raises a change notification only when the new
 * value differs, so bindings refresh only on real changes. The selection, button and UpdateUI
 * overrides have empty bodies, so a choice made in the UI changes nothing else in this class.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class TextWindowAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Backing fields for the four option groups. They are read and written only through the
        /// overriding properties below, so every assignment goes through the notifying setters.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        private BindableCollection<AtomicOperationInfo> advanced;
        private BindableCollection<AtomicOperationInfo> output;
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// The delay is kept as text, and DelayIsError is a separate flag that the editor can set.
        /// </summary>
        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;

        public override ActionType ActionType => ActionType.TextWindow;
        public override string Name => LanguageUtil.GetValue(LanguageKey.TextWindowOperation);
        public override string Tip => LanguageUtil.GetValue(LanguageKey.TextWindowOperationTip);
        /// <summary>
        /// The static object.Equals compares these collections by reference. Assigning the same
        /// instance again raises no notification, but a new collection with identical contents
        /// does.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional { get => conventional; set { if (Equals(conventional, value)) return; conventional = value; OnPropertyChanged(); } }
        public override BindableCollection<AtomicOperationInfo> Advanced { get => advanced; set { if (Equals(advanced, value)) return; advanced = value; OnPropertyChanged(); } }
        public override BindableCollection<AtomicOperationInfo> Output { get => output; set { if (Equals(output, value)) return; output = value; OnPropertyChanged(); } }
        public override BindableCollection<AtomicOperationInfo> Other { get => other; set { if (Equals(other, value)) return; other = value; OnPropertyChanged(); } }
        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";
        /// <summary>
        /// string.Equals is an ordinal comparison in which two nulls count as equal. Setting null
        /// over null therefore does not notify.
        /// </summary>
        public override string Delay { get => delay; set { if (string.Equals(delay, value)) return; delay = value; OnPropertyChanged(); } }
        public override bool IsDelay { get => isDelay; set { if (isDelay == value) return; isDelay = value; OnPropertyChanged(); } }
        public override bool IsShowDelay { get => isShowDelay; set { if (isShowDelay == value) return; isShowDelay = value; OnPropertyChanged(); } }
        public override bool DelayIsError { get => delayIsError; set { if (delayIsError == value) return; delayIsError = value; OnPropertyChanged(); } }
        /// <summary>
        /// The four selection handlers and ButtonCmd are intentionally empty overrides. Events
        /// routed here for this operation have no effect on its state.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// No refresh logic runs for this operation, so UI state comes only from the collections
        /// built in the constructor.
        /// </summary>
        public override void UpdateUI()
        {
        }

        public TextWindowAtomicOperation()
        {
            // Each group's TemplateType chooses the kind of control, and its Type key identifies
            // the group. Its Title and Tip are localized through LanguageUtil when the object is
            // built.
            Conventional = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    // The shortcut key group permits several inputs. Its Add and Delete entries
                    // manage the list of entered keys.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.ShortcutKey,
                    Title = LanguageUtil.GetValue(LanguageKey.ShortcutKey),
                    Tip = LanguageUtil.GetValue(LanguageKey.ShortcutKeyTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // Item Ids are enum member names produced by ToString. LanguageKey.Add
                            // becomes "Add", which keeps the Ids stable across languages, while
                            // the Labels change with the language.
                            Id = LanguageKey.Add.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Add)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Delete.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Delete)
                        }
                    },
                },
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Text,
                    Title = LanguageUtil.GetValue(LanguageKey.Text),
                    Tip = LanguageUtil.GetValue(LanguageKey.Notice),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // The text group's manual-entry item keeps the enum name
                            // NUMBER753_KeyBroad as its Id. InputValue starts with the localized
                            // prompt text rather than being empty.
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ManualInput)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Add.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Add)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Delete.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Delete)
                        }
                    },
                    InputValue = LanguageUtil.GetValue(LanguageKey.PleaseInputContent)
                },
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ActionWindow,
                    Title = LanguageUtil.GetValue(LanguageKey.ActionWindow),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // The action window offers two choices: activate the window or leave
                            // focus unchanged. IsCanUseVariable is false, so this group does not
                            // accept a variable.
                            Id = LanguageKey.ActivationWindow.ToString(),
                            Label = LanguageUtil.GetValue( LanguageKey.ActivationWindow)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.NoFocusWindow.ToString(),
                            Label = LanguageUtil.GetValue( LanguageKey.NoFocusWindow)
                        }
                    },
                    IsCanUseVariable = false
                }
            };
            // Other holds a single plain input for the target application, with no Tip and no
            // Items.
            Other = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.Application,
                    Title = LanguageUtil.GetValue(LanguageKey.Application)
                }
            };

        }
    }
}
