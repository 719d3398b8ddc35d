/*
 * Describes the editor form for an action that waits until the clipboard content changes. The
 * constructor fills the Conventional, Advanced, Output and Other groups with AtomicOperationInfo
 * descriptors. In each descriptor, TemplateType picks the kind of control, Type is a LanguageKey
 * that identifies the field, and Title, Tip and item labels are localized text. The overridden
 * properties share one setter pattern: store the new value and raise Stylet's OnPropertyChanged
 * only when it differs, so bound views refresh just on real changes.
 */
using System;
using System.Windows;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 等待剪切板内容有变更
    /// </summary>
    public class WaitClipboardContentChangedAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Fixed enum tag that identifies this operation; it does not depend on any field value.
        /// </summary>
        public override ActionType ActionType => ActionType.WaitClipboardContentChanged;

        /// <summary>
        /// Expression-bodied, so LanguageUtil.GetValue is called on every read rather than cached
        /// once at construction.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.WaitClipboardContentChangedTitle);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.WaitClipboardContentChanged);

        /// <summary>
        /// A constant string, unlike Name and Tip, so it does not follow the language lookup.
        /// </summary>
        public override string TutorialUrl => "https://www.toolguide.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Backing field that starts null until the constructor assigns the populated collection.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            set
            {
                // Assigning the same collection instance again returns early, so no redundant
                // change notification reaches the view.
                if (Equals(_conventional, value))
                {
                    return;
                }
                _conventional = value;
                OnPropertyChanged();
            }
        }

        private BindableCollection<AtomicOperationInfo> _advanced;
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
        /// Holds the descriptors for where this action writes its result.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output;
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
        /// Set by the constructor to an empty collection rather than left null.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other;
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
        /// The delay is kept as text, as typed, instead of a parsed number.
        /// </summary>
        private string _delay;
        public override string Delay
        {
            get => _delay;
            set
            {
                // Ordinal comparison treats "10" and "10 " as different and raises a notification,
                // while two nulls count as equal and return early.
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                _delay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Same compare-then-notify setter; false is the default until something sets it.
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
        /// Controls whether the delay input is shown; the constructor switches it on.
        /// </summary>
        private bool _isShowDelay;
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
        /// Flag paired with Delay, mirrored through the same notifying setter.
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
        /// These command overrides and UpdateUI have empty bodies, so selecting items or pressing
        /// buttons in this operation's fields changes no state held by this class.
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

        public override void UpdateUI()
        {
        }

        /// <summary>
        /// Sets each group through its property setter, so every assignment raises a change
        /// notification as it replaces the initial null.
        /// </summary>
        public WaitClipboardContentChangedAtomicOperation()
        {
            // Four ordinary fields in display order: the timeout input, the target window input, a
            // Wait checkbox, and a StayWaiting checkbox that starts checked.
            Conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The timeout in seconds combines a text input with a choice list. It starts
                    // at "10" and is typed as an integer variable.
                    TemplateType = AtomicOperationType.CanSingleInputSelect,

                    Type = LanguageKey.MaxWaitingTime,
                    Title = LanguageUtil.GetValue(LanguageKey.TimeOutTrigger),
                    Tip = LanguageUtil.GetValue(LanguageKey.TimeTriggerCommandTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Each Id is the enum member's name turned into a string by ToString,
                            // so it stays the same in every language while Label is the localized
                            // text shown to the user.
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ManualInput)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.MouseXActionTargetWindowProcessTitle.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.MouseXActionTargetWindowProcessTitle)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.MouseXActionTargetWindowGlobal.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.MouseXActionTargetWindowGlobal)
                        }
                    },
                    InputValue = "10",DefaultVariableType = VariableValueType.Integer
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,

                    Type = LanguageKey.MouseXActionTargetWindow,
                    Title = LanguageUtil.GetValue(LanguageKey.MouseXActionTargetWindow),
                    Tip = LanguageUtil.GetValue(LanguageKey.TargetMatchWindowTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The target window choice offers two items, process title or global,
                            // and it is typed as a string variable even though its starting text
                            // is also "10".
                            Id = LanguageKey.MouseXActionTargetWindowProcessTitle.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.MouseXActionTargetWindowProcessTitle)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.MouseXActionTargetWindowGlobal.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.MouseXActionTargetWindowGlobal)
                        }
                    },
                    InputValue = "10",DefaultVariableType = VariableValueType.String
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,

                    Type = LanguageKey.Wait,
                    Title = LanguageUtil.GetValue(LanguageKey.Wait),
                    Tip = LanguageUtil.GetValue(LanguageKey.PressKeyboardWaitToolTip),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,

                    Type = LanguageKey.StayWaiting,
                    Title = LanguageUtil.GetValue(LanguageKey.StayWaiting),
                    Tip = LanguageUtil.GetValue(LanguageKey.StayWaitingToolTip),
                    IsChecked = true
                },

            };

            Advanced = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // A single choice between random wait time and global; no InputValue is set,
                    // so the field starts with whatever AtomicOperationInfo provides by default,
                    // typed as an integer variable.
                    TemplateType = AtomicOperationType.SingleSelect,

                    Type = LanguageKey.WaitTime,
                    Title = LanguageUtil.GetValue(LanguageKey.WaitTime),
                     Tip = LanguageUtil.GetValue(LanguageKey.WaitOrNotToolTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Same pattern as the other choices: the enum name serves as the
                            // stable Id and the localized text serves as the Label.
                            Id = LanguageKey.RandomWaitTime.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.RandomWaitTime)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.MouseXActionTargetWindowGlobal.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.MouseXActionTargetWindowGlobal)
                        }
                    },
                    DefaultVariableType = VariableValueType.Integer,
                },

            };

            // Exactly one output descriptor, keyed by IsSuccess and titled with this action's own
            // output text.
            Output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The pool variable that receives whether the clipboard changed in time.
                    TemplateType = AtomicOperationType.SingleSelect,

                    Type = LanguageKey.IsSuccess,
                    Title = LanguageUtil.GetValue(LanguageKey.WaitClipboardContentChangedOutput),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Variable is the only option, so the result can be routed only into a
                            // variable.
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    },

                },

            };


            // An empty collection keeps any binding to Other valid, with zero items to render.
            Other = new BindableCollection<AtomicOperationInfo>
            {

            };

            // Set last; because the field defaults to false, this assignment passes the equality
            // check and raises a notification, while Delay stays null and IsDelay and DelayIsError
            // stay false.
            IsShowDelay = true;

        }
    }
}
