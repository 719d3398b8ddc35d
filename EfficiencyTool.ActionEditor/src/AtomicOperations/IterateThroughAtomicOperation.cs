/*
 * Describes an iteration action for the action editor. The constructor fills three bindable option
 * groups, Conventional, Output and Other, with option descriptors. Each descriptor carries a
 * template type, a localized title and tip, selectable items and defaults. Every property setter
 * raises a change notification only when the new value differs from the stored one. Only
 * SingleSelectChangedCmd contains logic: picking a ChangeType item toggles the visibility of the
 * numeric entries in Conventional. The other command handlers and UpdateUI have empty bodies.
 */
using System;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using Stylet;
using System.Windows;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class IterateThroughAtomicOperation : AtomicOperationBase
    {

        #region 属性

        /// <summary>
        /// Fixed tag that ties this class to the IterateThrough action kind, independent of the
        /// localized name below.
        /// </summary>
        public override ActionType ActionType => ActionType.IterateThrough;

        /// <summary>
        /// Expression-bodied, so the text is looked up through LanguageUtil on every read rather
        /// than cached at construction.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.IterateThrough);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.IterateThroughTips);

        /// <summary>
        /// Constant tutorial address; unlike Name and Tip it is not passed through LanguageUtil.
        /// </summary>
        public override string TutorialUrl => "https://docs.example/guide/how-to-use-windows-shortcuts.html";

        private BindableCollection<AtomicOperationInfo> _conventional;
        /// <summary>
        /// Equals here compares collection references, so assigning the same instance raises
        /// nothing. Adding or removing items inside the collection never passes through this
        /// setter.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return _conventional; }
            set
            {
                if (Equals(_conventional, value))
                {
                    return;
                }

                _conventional = value;
                OnPropertyChanged();
            }
        }

        private BindableCollection<AtomicOperationInfo> _advanced;
        /// <summary>
        /// The constructor never assigns Advanced, so it stays null until something outside this
        /// class sets it.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get { return _advanced; }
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

        private BindableCollection<AtomicOperationInfo> _output;
        /// <summary>
        /// Assigned once in the constructor with the Action and Sync entries; the setter follows
        /// the same reference-equality rule as Conventional.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get { return _output; }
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

        private BindableCollection<AtomicOperationInfo> _other;
        /// <summary>
        /// Holds the MemberName text input built in the constructor.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get { return _other; }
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

        private string _delay;
        /// <summary>
        /// Delay is kept as raw text and compared ordinally. For example, "5" and " 5" count as
        /// different values and each raises a notification. No parsing or range check happens here.
        /// </summary>
        public override string Delay
        {
            get => _delay;
            set
            {
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                {
                    return;
                }

                _delay = value;
                OnPropertyChanged();
            }
        }

        private bool _isDelay;
        /// <summary>
        /// Plain flag with change notification; nothing in this class reads or sets it beyond the
        /// property itself.
        /// </summary>
        public override bool IsDelay
        {
            get { return _isDelay; }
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
        /// The field starts as true, so the delay option counts as shown until something sets
        /// IsShowDelay to false.
        /// </summary>
        private bool _isShowDelay = true;
        public override bool IsShowDelay
        {
            get { return _isShowDelay; }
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

        private bool _delayIsError;
        /// <summary>
        /// Only stored and announced here; no code in this class sets it to true.
        /// </summary>
        public override bool DelayIsError
        {
            get { return _delayIsError; }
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

        #endregion

        /// <summary>
        /// Each group is assigned through its property setter rather than its field. Because each
        /// new collection differs from the null field, Conventional, Output and Other each raise
        /// one property-changed notification during construction.
        /// </summary>
        public IterateThroughAtomicOperation()
        {
            Conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // StopIterate allows several choices plus typed input. Its default variable
                    // type is Boolean, unlike the numeric entries further down.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.StopIterate,
                    Title = LanguageUtil.GetValue(LanguageKey.StopIterate),
                    Tip = LanguageUtil.GetValue(LanguageKey.StopIterateTips),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Item Ids are enum member names produced by ToString.
                            // SingleSelectChangedCmd compares selections against strings built the
                            // same way, so the two must stay in step.
                            Id = LanguageKey.StateChange.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.StateChange),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Immediately.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Immediately),
                        },
                    },
                    DefaultVariableType = VariableValueType.Boolean,
                },


                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ChangeType,
                    Title = LanguageUtil.GetValue(LanguageKey.ChangeType),
                    Tip = LanguageUtil.GetValue(LanguageKey.ChangeTypeTips),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // ChangeType offers UpAdd and DownImmediately and sets
                            // IsCanUseVariable to false, so it is a plain choice. Its selection
                            // drives the visibility switch in SingleSelectChangedCmd.
                            Id = LanguageKey.UpAdd.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.UpAdd),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.DownImmediately.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.DownImmediately),
                        },
                    },
                    IsCanUseVariable=false,
                },

                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Step,
                    Title = LanguageUtil.GetValue(LanguageKey.Step),
                    Tip = LanguageUtil.GetValue(LanguageKey.StepTips),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Step starts with the text "5" and a Number default variable type.
                            // The value stays a string here; nothing in this class converts it.
                            Id = LanguageKey.StateChange.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.StateChange),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Immediately.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Immediately),
                        },
                    },
                    InputValue = "5",
                    DefaultVariableType = VariableValueType.Number,
                },

                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.InitialValue,
                    Title = LanguageUtil.GetValue(LanguageKey.InitialValue),
                    Tip = LanguageUtil.GetValue(LanguageKey.InitialValueTips),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // InitialValue defaults to "4" under the same rules as Step: it offers
                            // the same two items and has a Number default type.
                            Id = LanguageKey.StateChange.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.StateChange),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Immediately.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Immediately),
                        },
                    },
                    InputValue = "4",
                    DefaultVariableType = VariableValueType.Number,
                },

                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Termination,
                    Title = LanguageUtil.GetValue(LanguageKey.Termination),
                    Tip = LanguageUtil.GetValue(LanguageKey.TerminationTips),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Termination defaults to the text "-1". Like Step and InitialValue,
                            // it is one of the entries whose IsShow is toggled by the ChangeType
                            // selection.
                            Id = LanguageKey.StateChange.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.StateChange),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Immediately.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Immediately),
                        },
                    },
                    InputValue = "-1",
                    DefaultVariableType = VariableValueType.Number,
                },

            };
            // Output holds two single-choice entries, Action and Sync, each offering NotChange or
            // Immediately. Only Sync declares a Number default variable type.
            Output = new BindableCollection<AtomicOperationInfo>
            {
                 new AtomicOperationInfo
                {
                    // Action sets no DefaultVariableType, so it keeps whatever default
                    // AtomicOperationInfo provides.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Action,
                    Title = LanguageUtil.GetValue(LanguageKey.Action),
                    Tip = LanguageUtil.GetValue(LanguageKey.ActionTips),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Output entries use NotChange as their first item, where the
                            // Conventional entries use StateChange.
                            Id = LanguageKey.NotChange.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.NotChange),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Immediately.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Immediately),
                        },
                    },
                },
                 new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Sync,
                    Title = LanguageUtil.GetValue(LanguageKey.Sync),
                    Tip = LanguageUtil.GetValue(LanguageKey.SyncTips),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.NotChange.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.NotChange),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Immediately.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Immediately),
                        },
                    },
                    DefaultVariableType = VariableValueType.Number,
                },
            };
            // Other holds a single free-text input for MemberName, with no items or tip assigned.
            Other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // SingleInput takes only typed text, so no Items collection is built for this
                    // entry.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.MemberName,
                    Title = LanguageUtil.GetValue(LanguageKey.MemberName),
                }
            };
        }



        #region Cmd

        /// <summary>
        /// Empty handler: changes to StopIterate selections trigger no further updates in this
        /// class.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Empty handler: Step, InitialValue and Termination selections change nothing else here.
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Only a ChangeType selection has an effect. Selections on Action or Sync in Output reach
        /// this method but fail the first check and do nothing.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            if (LanguageKey.ChangeType.Equals(item.Type))
            {
                // Only the Conventional group is walked. Output and Other entries are never shown
                // or hidden here.
                foreach (var iAtomicOperationInfo in Conventional)
                {
                    // StopIterate and ChangeType itself fall outside the cases, so their
                    // visibility is never changed by this switch.
                    switch (iAtomicOperationInfo.Type)
                    {
                        case LanguageKey.Step:
                        case LanguageKey.InitialValue:
                        case LanguageKey.Increment:
                        case LanguageKey.Termination:
                            // Worked example: choosing the item whose Id is "DownImmediately" sets
                            // IsShow to true on Step, InitialValue and Termination. Choosing
                            // "UpAdd" sets it to false on all three. The comparison is an ordinal
                            // string match against the enum name.
                            iAtomicOperationInfo.IsShow = item.Item.Id == LanguageKey.DownImmediately.ToString();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 多选
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 按钮
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// Empty; this operation does no extra UI refresh when asked.
        /// </summary>
        public override void UpdateUI()
        {
        }

        #endregion
    }
}
