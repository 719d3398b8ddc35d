/*
 * Describes a "wait for keyboard event" action to the editor as four bindable groups of field
 * descriptors (conventional, advanced, output and other) plus delay settings. Each descriptor's
 * TemplateType selects the input control; Type holds the LanguageKey that identifies the field;
 * Title and Tip hold localized text. Every property setter compares the new value with the stored
 * one and raises a change notification only when it differs. The selection, button and refresh
 * hooks have empty bodies here, so editing one field never rewrites another.
 */
using System.Runtime.CompilerServices;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Keyboard-event wait operation. All of its field lists are built in field initializers, so
    /// each instance gets its own collections, and their titles and tips use the language that
    /// LanguageUtil returns when the instance is created.
    /// </summary>
    public class WaitKeystrokeAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Nine conventional fields in display order: Button, KeystrokeSwitch, ButtonClick, Ctrl,
        /// Shift, KeyBoardWinKey, OutputType, Alt and IsItTheDefaultAlt. Ctrl, Alt and
        /// IsItTheDefaultAlt start checked and Shift starts unchecked. ButtonClick starts with
        /// InputValue "0" and a Float default variable type. OutputType offers seven delivery
        /// methods and sets IsCanUseVariable to false.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional =
            new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // Each item Id is the enum member's name, so LanguageKey.Down gives the Id
                    // "Down" while its Label is the localized text. Stored selections therefore
                    // stay the same when the UI language changes.
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Button,
                    Title = LanguageUtil.GetValue(LanguageKey.Button),
                    Tip = LanguageUtil.GetValue(LanguageKey.OnlySupportCommonlyUsedFunctionKeysTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>{
                        new AtomicOperationItemInfo {Id = LanguageKey.Down.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Down)},
                        new AtomicOperationItemInfo {Id = LanguageKey.Up.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Up)},
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.KeystrokeSwitch,
                    Title = LanguageUtil.GetValue(LanguageKey.KeystrokeSwitch),
                    Tip = LanguageUtil.GetValue(LanguageKey.KeystrokeSwitchTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>{
                        new AtomicOperationItemInfo {Id = LanguageKey.Down.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Down)},
                        new AtomicOperationItemInfo {Id = LanguageKey.Up.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Up)},
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.ButtonClick,
                    Title = LanguageUtil.GetValue(LanguageKey.ButtonClick),
                    Tip = LanguageUtil.GetValue(LanguageKey.ButtonClickTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>{
                        new AtomicOperationItemInfo {Id = LanguageKey.Down.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Down)},
                        new AtomicOperationItemInfo {Id = LanguageKey.Up.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Up)},
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Float,
                },
                new AtomicOperationInfo {TemplateType = AtomicOperationType.CheckBox, Type = LanguageKey.Ctrl, Title = LanguageUtil.GetValue(LanguageKey.Ctrl), Tip = LanguageUtil.GetValue(LanguageKey.CtrlKeyTip), IsChecked = true},
                new AtomicOperationInfo {TemplateType = AtomicOperationType.CheckBox, Type = LanguageKey.Shift, Title = LanguageUtil.GetValue(LanguageKey.Shift), Tip = LanguageUtil.GetValue(LanguageKey.ShiftKeyTip)},
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.KeyBoardWinKey,
                    Title = LanguageUtil.GetValue(LanguageKey.KeyBoardWinKey),
                    Tip = LanguageUtil.GetValue(LanguageKey.KeyBoardWinKeyTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>{
                        new AtomicOperationItemInfo {Id = LanguageKey.Down.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Down)},
                        new AtomicOperationItemInfo {Id = LanguageKey.Up.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Up)},
                    },
                    InputValue = LanguageUtil.GetValue(LanguageKey.KeyBoardWinKeyDefault)
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.OutputType,
                    Title = LanguageUtil.GetValue(LanguageKey.OutputType),
                    Tip = LanguageUtil.GetValue(LanguageKey.OutputTypeTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>{
                        new AtomicOperationItemInfo {Id = LanguageKey.SimulateInput.ToString(), Label = LanguageUtil.GetValue(LanguageKey.SimulateInput)},
                        new AtomicOperationItemInfo {Id = LanguageKey.RawInput.ToString(), Label = LanguageUtil.GetValue(LanguageKey.RawInput)},
                        new AtomicOperationItemInfo {Id = LanguageKey.PostMessage.ToString(), Label = LanguageUtil.GetValue(LanguageKey.PostMessage)},
                        new AtomicOperationItemInfo {Id = LanguageKey.SendMessage.ToString(), Label = LanguageUtil.GetValue(LanguageKey.SendMessage)},
                        new AtomicOperationItemInfo {Id = LanguageKey.PostMessageDownAndMessageUpSeparated.ToString(), Label = LanguageUtil.GetValue(LanguageKey.PostMessageDownAndMessageUpSeparated)},
                        new AtomicOperationItemInfo {Id = LanguageKey.KernelInput.ToString(), Label = LanguageUtil.GetValue(LanguageKey.KernelInput)},
                        new AtomicOperationItemInfo {Id = LanguageKey.ThreadMessageQueue.ToString(), Label = LanguageUtil.GetValue(LanguageKey.ThreadMessageQueue)},
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo {TemplateType = AtomicOperationType.CheckBox, Type = LanguageKey.Alt, Title = LanguageUtil.GetValue(LanguageKey.Alt), Tip = LanguageUtil.GetValue(LanguageKey.AltKeyTip), IsChecked = true},
                new AtomicOperationInfo {TemplateType = AtomicOperationType.CheckBox, Type = LanguageKey.IsItTheDefaultAlt, Title = LanguageUtil.GetValue(LanguageKey.IsItTheDefaultAlt), Tip = LanguageUtil.GetValue(LanguageKey.IsItTheDefaultAltTip), IsChecked = true},
            };

        /// <summary>
        /// Has no initializer, so Advanced returns null until a caller assigns a collection.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;

        /// <summary>
        /// Three output fields (MouseKey, HoldDown and Sustain), all single-select with the same
        /// two items, LeftClick and Up.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output =
            new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // MouseKey defaults to an Integer variable type and Sustain to Double.
                    // HoldDown sets no DefaultVariableType and keeps whatever AtomicOperationInfo
                    // gives by default.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.MouseKey,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseKey),
                    Tip = LanguageUtil.GetValue(LanguageKey.TheMouseKeyCodeIsBasedOnWindowsConstants),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo {Id = LanguageKey.LeftClick.ToString(), Label = LanguageUtil.GetValue(LanguageKey.LeftClick)},
                        new AtomicOperationItemInfo {Id = LanguageKey.Up.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Up)},
                    },
                    DefaultVariableType = VariableValueType.Integer
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.HoldDown,
                    Title = LanguageUtil.GetValue(LanguageKey.HoldDown),
                    Tip = LanguageUtil.GetValue(LanguageKey.HoldDownTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo {Id = LanguageKey.LeftClick.ToString(), Label = LanguageUtil.GetValue(LanguageKey.LeftClick)},
                        new AtomicOperationItemInfo {Id = LanguageKey.Up.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Up)},
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Sustain,
                    Title = LanguageUtil.GetValue(LanguageKey.Sustain),
                    Tip = LanguageUtil.GetValue(LanguageKey.KeyboardHoldDownDurationTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo {Id = LanguageKey.LeftClick.ToString(), Label = LanguageUtil.GetValue(LanguageKey.LeftClick)},
                        new AtomicOperationItemInfo {Id = LanguageKey.Up.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Up)},
                    },
                    DefaultVariableType = VariableValueType.Double
                },
            };
        /// <summary>
        /// A single free-text field, AddtionalNote. It sets no Tip and no items.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other = 
            new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // SingleInput takes typed text rather than a choice from a list.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.AddtionalNote,
                    Title = LanguageUtil.GetValue(LanguageKey.AddtionalNote),
                },
            };
        /// <summary>
        /// Links this editor definition to the WaitKeyboardEvent action kind.
        /// </summary>
        public override ActionType ActionType => ActionType.WaitKeyboardEvent;

        /// <summary>
        /// Name and Tip call LanguageUtil on every read, so they follow the current language,
        /// unlike the titles that the field initializers captured.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.KeyboardEvent);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.KeyboardShortcut);

        public override string TutorialUrl => "https://www.docs.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Replacing the whole collection raises a notification. Adding or removing entries goes
        /// through BindableCollection's own notifications instead.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            set
            {
                // The static object.Equals returns true when both sides are null or the stored
                // value reports itself equal to the new one. In that case the setter returns
                // without a notification, so bound views are not refreshed for an unchanged
                // assignment.
                if (Equals(_conventional, value))
                {
                    return;
                }

                _conventional = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same guarded setter as Conventional. Assigning null while _advanced is already null
        /// raises nothing.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _advanced;
            set
            {
                if (Equals(_advanced, value))
                {
                    return;
                }

                _advanced = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same guarded setter as Conventional, backed by _output.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _output;
            set
            {
                if (Equals(_output, value))
                {
                    return;
                }

                _output = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same guarded setter as Conventional, backed by _other.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _other;
            set
            {
                if (Equals(_other, value))
                {
                    return;
                }

                _other = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The delay stays as text and starts as null. Nothing in this class parses or checks it.
        /// </summary>
        private string _delay;

        public override string Delay
        {
            get => _delay;
            set
            {
                // The static string.Equals compares text by ordinal value and treats two nulls as
                // equal. So setting null again, or the same digits, raises no notification, but
                // "5" and " 5" count as different.
                if (string.Equals(_delay, value))
                {
                    return;
                }

                _delay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts false, and the class never reads it when Delay changes; the two values are stored
        /// independently.
        /// </summary>
        private bool _isDelay;

        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                if (_isDelay == value)
                {
                    return;
                }

                _isDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts true, so the delay controls are visible when the operation is first shown, unless
        /// a caller sets it to false.
        /// </summary>
        private bool _isShowDelay = true;

        public override bool IsShowDelay
        {
            get => _isShowDelay;
            set
            {
                if (_isShowDelay == value)
                {
                    return;
                }

                _isShowDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Only stores and announces an error state for Delay. Nothing in this class sets it, so
        /// whatever validates Delay must also set this flag.
        /// </summary>
        private bool _delayIsError;

        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                if (_delayIsError == value)
                {
                    return;
                }

                _delayIsError = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Has no body, so changing a multiple-input selection such as KeyBoardWinKey triggers no
        /// further changes from this operation.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
            
        }

        /// <summary>
        /// Has no body, so picking Down or Up for Button, KeystrokeSwitch or ButtonClick changes no
        /// other field.
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
            
        }

        /// <summary>
        /// Has no body, so choosing an OutputType method or an output item leaves the other lists
        /// unchanged.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            
        }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
            
        }

        /// <summary>
        /// Has no body, so a button item in this operation's fields does nothing here.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
           
        }

        /// <summary>
        /// Has no body, so asking this operation to refresh leaves its collections and delay state
        /// as they are.
        /// </summary>
        public override void UpdateUI()
        {
            
        }

    }
}
