/*
 * Defines the editor form for the action that reads the browser's address. It is an
 * AtomicOperationBase whose option groups are bindable collections of AtomicOperationInfo. The
 * constructor fills the Conventional, Output and Other groups by writing the backing fields
 * directly, so no change notifications fire while the object is built; Advanced and Delay start as
 * null. Each property setter compares the new value with the stored one first and raises
 * OnPropertyChanged only on a real change, so bound views do not refresh on repeat assignments.
 * Display text comes from LanguageUtil lookups keyed by LanguageKey.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class GetBrowserURLAtomicOperation : AtomicOperationBase
    {
        public override ActionType ActionType => ActionType.GetBrowserURL;

        /// <summary>
        /// Expression-bodied, so the lookup runs on every read and returns the text for whatever
        /// language LanguageUtil holds at that moment.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.GetBrowserURL);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.CreateCommandLineGetBrowserURLContent);

        public override string TutorialUrl => "https://www.toolvendor.example/guide/how-to-use-windows-shortcuts.html";

        private BindableCollection<AtomicOperationInfo> _conventional;

        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return _conventional; }
            set
            {
                // Equals(object, object) is true for the same instance, so reassigning the current
                // collection raises no PropertyChanged and bound lists are not rebuilt.
                if (Equals(_conventional, value)) return;
                _conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// Never set by the constructor, so Advanced stays null until a caller assigns a
        /// collection.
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
                // string.Equals is ordinal and case-sensitive and treats two nulls as equal:
                // setting "100" over "100" is ignored, but "100 " over "100" notifies.
                if (string.Equals(_delay, value)) return;
                _delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        private bool _isDelay;

        public override bool IsDelay
        {
            get { return _isDelay; }
            set
            {
                // A bool comparison, so only a real flip between false and true notifies bound
                // views.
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
                if (_delayIsError == value) return;
                _delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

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
        public override void UpdateUI()
        {
        }
        public GetBrowserURLAtomicOperation()
        {
            // Uses field assignment rather than the Conventional setter, so no notification is
            // raised during construction.
            _conventional = new BindableCollection<AtomicOperationInfo>() {
              new AtomicOperationInfo
                {
                    // This checkbox starts ticked, so a new instance of this operation defaults to
                    // the IsStartNewThread option being on.
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.IsStartNewThread,
                    Title = LanguageUtil.GetValue(LanguageKey.IsStartNewThread),
                    Tip = LanguageUtil.GetValue(LanguageKey.IsStartNewThreadTips),
                    IsChecked=true
                }
            };
            // Two single-select groups offer the same pair of choices. Each Id is the enum member
            // name from ToString(), which stays the same whatever the display language, while
            // Label is the localized text. Only the second group sets DefaultVariableType to Str.
            _output = new BindableCollection<AtomicOperationInfo>() {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.TypeOfVariable,
                    Title = LanguageUtil.GetValue(LanguageKey.TypeOfVariable),
                    Tip = LanguageUtil.GetValue(LanguageKey.CreateCommandLineBrowserURLVariableTypeToolTip),

                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                     new AtomicOperationItemInfo { Id = LanguageKey.WinString.ToString(),Label = LanguageUtil.GetValue(LanguageKey.WinString)},
                     new AtomicOperationItemInfo { Id = LanguageKey.WinNumber.ToString(),Label = LanguageUtil.GetValue(LanguageKey.WinNumber)},
                    },
                },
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
                }
            };
            // A single-input entry for notes, with neither Tip nor Items set.
            _other = new BindableCollection<AtomicOperationInfo>()
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.Notes,
                    Title = LanguageUtil.GetValue(LanguageKey.Notes),
                },
            };
            // Written to the field rather than through IsShowDelay, so the property reads true
            // from the start without a change notification.
            _isShowDelay = true;
        }
    }
}
