/*
 * Holds the editor settings for an action that produces a random number: a minimum, a maximum,
 * where the result goes, and an option to clean a variable. The constructor fills the
 * Conventional, Output and Other collections with AtomicOperationInfo entries for a view to bind
 * to. Every setter returns early when the new value equals the old one, so PropertyChanged fires
 * only on a real change. Advanced and Delay are never filled here and read null until assigned,
 * while IsShowDelay starts true. The selection handlers and UpdateUI are empty, so a change in one
 * entry updates no other entry.
 */
using System;
using Stylet;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class GenerateRandomNumberAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// ActionType is the value that links this editor setup to the GenerateRandomNumber action,
        /// while Name, Tip and the tutorial link are expression-bodied and are re-evaluated on
        /// every read.
        /// </summary>
        public override ActionType ActionType => ActionType.GenerateRandomNumber;
        /// <summary>
        /// LanguageUtil is called on each read and the result is not cached, so the text follows
        /// whatever language the lookup returns at that moment.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.GenerateRandomNumber);
        public override string Tip => LanguageUtil.GetValue(LanguageKey.GenerateRandomNumberTip);
        public override string TutorialUrl => "https://www.guides.example/guide/how-to-use-windows-shortcuts.html";

        private BindableCollection<AtomicOperationInfo> _conventional;
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            set
            {
                // Static Equals is true when both sides are null or when the object's own Equals
                // reports a match, so assigning the same collection again raises no
                // PropertyChanged.
                if (Equals(_conventional, value))
                {
                    return;
                }
                _conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// Advanced is not set by the constructor, so it reads null until something assigns it, and
        /// code that enumerates it has to allow for that.
        /// </summary>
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
                OnPropertyChanged(nameof(Advanced));
            }
        }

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
                OnPropertyChanged(nameof(Output));
            }
        }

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
                OnPropertyChanged(nameof(Other));
            }
        }

        /// <summary>
        /// Delay is kept as raw text, starts null and is not parsed or checked here; DelayIsError
        /// is a separate flag that must be set by other code.
        /// </summary>
        private string _delay;
        public override string Delay
        {
            get => _delay;
            set
            {
                // Ordinal comparison is exact, so "10" and "010", or "10" and "10 ", count as
                // different and raise a notification.
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                _delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        private bool _isDelay;
        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                // Both sides are bools, so they compare by value: setting true twice in a row
                // notifies only once.
                if (Equals(_isDelay, value))
                {
                    return;
                }

                _isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        private bool _isShowDelay;
        /// <summary>
        /// This starts true because the constructor writes the field directly, and that write
        /// raises no notification.
        /// </summary>
        public override bool IsShowDelay
        {
            get => _isShowDelay;
            set
            {
                if (Equals(_isShowDelay, value))
                {
                    return;
                }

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
                if (Equals(_delayIsError, value))
                {
                    return;
                }

                _delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        /// <summary>
        /// The constructor fills backing fields instead of properties, so building an instance
        /// fires no PropertyChanged before a view is attached.
        /// </summary>
        public GenerateRandomNumberAtomicOperation()
        {
            _conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The minimum and maximum share one template. The user picks either a variable
                    // or the NUMBER753_KeyBroad item for typed input. Typed defaults are "0" for
                    // the minimum and "100" for the maximum, and Number is the default variable
                    // type for both.
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MinValue,
                    Title = LanguageUtil.GetValue(LanguageKey.Minimum),
                    Tip = LanguageUtil.GetValue(LanguageKey.GenerateRandomNumberMinimumTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id=LanguageKey.OptionalVariable.ToString(),Label = LanguageUtil.GetValue(LanguageKey.OptionalVariable)},
                        new AtomicOperationItemInfo{Id=LanguageKey.NUMBER753_KeyBroad.ToString(),Label = LanguageUtil.GetValue(LanguageKey.InputValue)},
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.Number,
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MaxValue,
                    Title = LanguageUtil.GetValue(LanguageKey.Maximum),
                    Tip = LanguageUtil.GetValue(LanguageKey.GenerateRandomNumberMaximumTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id=LanguageKey.OptionalVariable.ToString(),Label = LanguageUtil.GetValue(LanguageKey.OptionalVariable)},
                        new AtomicOperationItemInfo{Id=LanguageKey.NUMBER753_KeyBroad.ToString(),Label = LanguageUtil.GetValue(LanguageKey.InputValue)},
                    },
                    InputValue = "100",
                    DefaultVariableType = VariableValueType.Number,
                },
            };

            _output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The output is a single choice between writing to a variable or to an input
                    // value, with Number as its default variable type to match the bounds.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.GenerateRandomNumber,
                    Title = LanguageUtil.GetValue(LanguageKey.OutputResult),
                    Tip = LanguageUtil.GetValue(LanguageKey.GenerateRandomNumberOutputTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo{Id=LanguageKey.Variable.ToString(),Label = LanguageUtil.GetValue(LanguageKey.Variable)},
                        new AtomicOperationItemInfo{Id=LanguageKey.InputValue.ToString(),Label = LanguageUtil.GetValue(LanguageKey.InputValue)}
                    },
                    DefaultVariableType = VariableValueType.Number
                }
            };

            _other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The clean option is one text input, and LanguageKey.CleanVariable is used
                    // both as its Type and, through LanguageUtil, as its Title.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.CleanVariable,
                    Title = LanguageUtil.GetValue(LanguageKey.CleanVariable)
                }
            };

            // Only IsShowDelay gets a start value; IsDelay and DelayIsError stay false.
            _isShowDelay = true;
        }

        #region 方法

        /// <summary>
        /// The handlers below take no action, so choosing a different item for an entry leaves all
        /// other entries and flags unchanged.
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
        /// UpdateUI does nothing here, so what the view shows comes only from the collections and
        /// flags set above.
        /// </summary>
        public override void UpdateUI()
        {
        }
        #endregion
    }
}
