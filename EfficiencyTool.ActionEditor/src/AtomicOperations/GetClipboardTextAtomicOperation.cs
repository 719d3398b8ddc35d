/*
 * Defines the editor form for the action that reads text from the clipboard. It is built on
 * AtomicOperationBase with bindable option groups plus delay flags, each exposed through a setter
 * that notifies only when the value really changes. The constructor fills Conventional, Output and
 * Other straight into their backing fields, so building the object raises no PropertyChanged.
 * Advanced and Delay remain null until assigned.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class GetClipboardTextAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Ties this form to the GetClipboardText action kind; Name and Tip below are looked up
        /// afresh on each read.
        /// </summary>
        public override ActionType ActionType => ActionType.GetClipboardText;

        public override string Name => LanguageUtil.GetValue(LanguageKey.GetClipboardText);

        /// <summary>
        /// Tip is resolved from GetClipboardTextTips on every read, so a language switch shows up
        /// the next time the editor asks for it.
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.GetClipboardTextTips);

        public override string TutorialUrl => "https://www.toolvendor.example/guide/how-to-use-windows-shortcuts.html";

        private BindableCollection<AtomicOperationInfo> _conventional;

        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return _conventional; }
            set
            {
                // Reassigning the same collection instance returns early, so bound lists are not
                // re-rendered.
                if (Equals(_conventional, value)) return;
                _conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// Left null by the constructor, so Advanced reads null until a caller sets it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;

        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get { return _advanced; }
            set
            {
                if (Equals(_advanced, value)) return;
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
                if (Equals(_output, value)) return;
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
                if (Equals(_other, value)) return;
                _other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        private string _delay;

        public override string Delay
        {
            get { return _delay; }
            set
            {
                // An ordinal, case-sensitive comparison: null over null is ignored, while an empty
                // string over null counts as a change and notifies.
                if (string.Equals(_delay, value)) return;
                _delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        /// <summary>
        /// _isDelay and _delayIsError start false because the constructor never sets them, while
        /// _isShowDelay is set true there.
        /// </summary>
        private bool _isDelay;

        public override bool IsDelay
        {
            get { return _isDelay; }
            set
            {
                if (_isDelay == value) return;
                _isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        private bool _isShowDelay;

        public override bool IsShowDelay
        {
            get { return _isShowDelay; }
            set
            {
                if (_isShowDelay == value) return;
                _isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }


        private bool _delayIsError;
        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                // A bool comparison, so assigning the current value again does not notify.
                if (_delayIsError == value) return;
                _delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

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

        public override void UpdateUI()
        {
        }

        public GetClipboardTextAtomicOperation()
        {
            // Written to the field, so no notification fires during construction. The first group
            // is a single-select with one choice, ComputerVariableTypeT, and IsCanUseVariable
            // false. The checkbox after it sets no IsChecked, unlike the browser-address operation
            // whose new-thread box starts ticked.
            _conventional = new BindableCollection<AtomicOperationInfo>() {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ComputerVariableType,
                    Title = LanguageUtil.GetValue(LanguageKey.ComputerVariableType),
                    Tip = LanguageUtil.GetValue(LanguageKey.ComputerVariableTypeTip),

                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                     new AtomicOperationItemInfo { Id = LanguageKey.ComputerVariableTypeT.ToString(),Label = LanguageUtil.GetValue(LanguageKey.ComputerVariableTypeT)},
                    },
                    IsCanUseVariable=false,
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.IsStartNewThread,
                    Title = LanguageUtil.GetValue(LanguageKey.IsStartNewThread),
                    Tip = LanguageUtil.GetValue(LanguageKey.IsStartNewThreadTips),
                }
            };
            // Output holds two single-select groups with the same two choices, string and number.
            // Their Ids are enum member names from ToString(), so they do not change with the
            // display language. Only the first group, WinVariableType, sets DefaultVariableType to
            // Str; TypeOfResult has no default set here.
            _output = new BindableCollection<AtomicOperationInfo>() {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.WinVariableType,
                    Title = LanguageUtil.GetValue(LanguageKey.WinVariableType),
                    Tip = LanguageUtil.GetValue(LanguageKey.CreateCommandLineSaveVariableToolTip),

                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                     new AtomicOperationItemInfo { Id = LanguageKey.WinString.ToString(),Label = LanguageUtil.GetValue(LanguageKey.WinString)},
                     new AtomicOperationItemInfo { Id = LanguageKey.WinNumber.ToString(),Label = LanguageUtil.GetValue(LanguageKey.WinNumber)},
                    },
                    DefaultVariableType=VariableValueType.Str
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.TypeOfResult,
                    Title = LanguageUtil.GetValue(LanguageKey.TypeOfResult),
                    Tip = LanguageUtil.GetValue(LanguageKey.CreateCommandLineTypeOfResultToolTip),

                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                     new AtomicOperationItemInfo { Id = LanguageKey.WinString.ToString(),Label = LanguageUtil.GetValue(LanguageKey.WinString)},
                     new AtomicOperationItemInfo { Id = LanguageKey.WinNumber.ToString(),Label = LanguageUtil.GetValue(LanguageKey.WinNumber)},
                    }
                }
            };
            // A single notes input with only Type and Title set.
            _other = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.Notes,
                    Title = LanguageUtil.GetValue(LanguageKey.Notes),
                },
            };
            // Set on the field, so IsShowDelay is true from the start without raising
            // PropertyChanged.
            _isShowDelay = true;
        }
    }
}
