/*
 * Models the editor settings for the state-access action. The constructor fills three option
 * groups, Conventional, Output and Other, with AtomicOperationInfo entries whose Type and item Ids
 * come from LanguageKey. The overridden properties expose these groups with change notification.
 * When the user picks a value in the Conventional entry typed LanguageKey.类型,
 * SingleSelectChangedCmd walks Conventional and then Output and sets each matching entry's IsShow
 * from the chosen Id. The selector's item Ids and the comparisons in that method both use
 * LanguageKey member names produced by ToString, so the two sides must stay in step. The remaining
 * command overrides and UpdateUI are empty.
 */
using System;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using Stylet;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class StateAccessAtomicOperation : AtomicOperationBase
    {
        public override ActionType ActionType => ActionType.状态访问;
        /// <summary>
        /// Expression-bodied, so the localized name is looked up through LanguageUtil on every read
        /// rather than cached once; Tip below behaves the same way.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.状态访问);
        public override string Tip => LanguageUtil.GetValue(LanguageKey.StateAccess_Tips);
        public override string TutorialUrl => "https://www.toolmaker.example/guide/how-to-use-windows-shortcuts.html";
        /// <summary>
        /// Backing field for Conventional. The constructor writes it directly, without going
        /// through the setter, so building the initial groups raises no change notification. Later
        /// assignments go through the setter, which notifies only when the new collection differs
        /// from the current one.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get
            {
                return _conventional;
            }
            set
            {
                // The static Equals treats the same collection instance as equal, so reassigning
                // the current instance returns early and raises no OnPropertyChanged; any other
                // instance, including an equal-looking copy, notifies.
                if (Equals(_conventional, value))
                {
                    return;
                }

                _conventional = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// Unlike the other groups, this backing field is never assigned by this class's
        /// constructor; it changes only through the Advanced setter.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;
        
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get
            {
                return _advanced;
            }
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
        /// Holds the three SingleSelect output entries. Their IsShow flags are rewritten by the
        /// second loop in SingleSelectChangedCmd whenever the 类型 selection changes.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output;
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get
            {
                return _output;
            }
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
        /// Holds the single free-text entry built in the constructor; SingleSelectChangedCmd never
        /// reads or changes this group.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other;
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get
            {
                return _other;
            }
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
        public override string Delay
        {
            get
            {
                return _delay;
            }
            set
            {
                // Ordinal comparison, so strings that differ only in letter case, or that a
                // culture would treat as equivalent, still count as a change and trigger
                // OnPropertyChanged.
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                {
                    return;
                }

                _delay = value;
                OnPropertyChanged();
            }
        }
        private bool _isDelay;
        public override bool IsDelay
        {
            get
            {
                return _isDelay;
            }
            set
            {
                // Same equality guard as the other setters: writing the current value is a no-op
                // and raises no notification.
                if (_isDelay == value)
                {
                    return;
                }
                _isDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts true because the constructor writes this field directly at its end; that initial
        /// value is set without a change notification.
        /// </summary>
        private bool _isShowDelay;
        public override bool IsShowDelay
        {
            get
            {
                return _isShowDelay;
            }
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
        /// Nothing in this class sets this flag; it changes only when outside code assigns
        /// DelayIsError through the setter.
        /// </summary>
        private bool _delayIsError;
        public override bool DelayIsError
        {
            get
            {
                return _delayIsError;
            }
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
        /// Empty override: a selection change in a multiple-input entry leaves this action's state
        /// untouched.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Empty override: a selection change in a single-input-select entry leaves visibility and
        /// values untouched.
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Acts only when the changed entry has Type LanguageKey.类型; single-select changes on any
        /// other entry, such as the Output selectors, fall through unchanged. When it does act, it
        /// reads item.Item.Id, so the selector must have a selected item at that point. Example:
        /// picking 范围 shows 比例, 缩放比例 and 剪切板文本, hides every other Conventional entry that has a
        /// case, and hides all three Output entries, because each Output rule needs 包含 or 不包含.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            if (LanguageKey.类型.Equals(item.Type))
            {
                // Entries without a case keep their current IsShow. That includes the 类型 selector
                // itself, so the selector never hides.
                foreach (var outputItem in Conventional)
                {
                    switch (outputItem.Type)
                    {
                        case LanguageKey.活动窗口:
                            // 活动窗口 is the only entry shown for all four comparison Ids. Example:
                            // picking 等于 shows 活动窗口 and Conventional 窗口大小, but hides 当前窗口, 红点 and
                            // 鼠标形状.
                            outputItem.IsShow = item.Item.Id == LanguageKey.包含.ToString() || item.Item.Id == LanguageKey.不包含.ToString() || item.Item.Id == LanguageKey.等于.ToString() || item.Item.Id == LanguageKey.不等于.ToString();
                            break;
                        case LanguageKey.当前窗口:
                            // 当前窗口, 红点 and 鼠标形状 share this rule. Picking 包含 or 不包含 shows all three
                            // together with 活动窗口.
                            outputItem.IsShow = item.Item.Id == LanguageKey.包含.ToString() || item.Item.Id == LanguageKey.不包含.ToString();
                            break;
                        case LanguageKey.窗口大小:
                            // This Conventional 窗口大小 entry appears only for 等于 or 不等于. The Output
                            // entry with the same Type, handled in the second loop, appears only
                            // for 包含 or 不包含. The two never show at the same time because they sit
                            // in different collections with opposite rules.
                            outputItem.IsShow = item.Item.Id == LanguageKey.等于.ToString() || item.Item.Id == LanguageKey.不等于.ToString();
                            break;
                        case LanguageKey.红点:
                            outputItem.IsShow = item.Item.Id == LanguageKey.包含.ToString() || item.Item.Id == LanguageKey.不包含.ToString();
                            break;
                        case LanguageKey.鼠标形状:
                            outputItem.IsShow = item.Item.Id == LanguageKey.包含.ToString() || item.Item.Id == LanguageKey.不包含.ToString();
                            break;
                        case LanguageKey.比例:
                            // 比例, 缩放比例 and 剪切板文本 share the 范围 rule, so these three show or hide
                            // together.
                            outputItem.IsShow = item.Item.Id == LanguageKey.范围.ToString();
                            break;
                        case LanguageKey.缩放比例:
                            outputItem.IsShow = item.Item.Id == LanguageKey.范围.ToString();
                            break;
                        case LanguageKey.剪切板文本:
                            outputItem.IsShow = item.Item.Id == LanguageKey.范围.ToString();
                            break;
                        case LanguageKey.调光比例:
                            // 可用 and 存在 each reveal exactly one Conventional entry. Example:
                            // picking 可用 shows 调光比例 and hides every other entry that has a case,
                            // including 时段.
                            outputItem.IsShow = item.Item.Id == LanguageKey.可用.ToString();
                            break;
                        case LanguageKey.时段:
                            outputItem.IsShow = item.Item.Id == LanguageKey.存在.ToString();
                            break;
                    }
                }
                // All three Output rules are the same 包含 or 不包含 test, so the whole Output group
                // shows or hides as one. It is shown only when the Conventional group shows 活动窗口
                // together with 当前窗口.
                foreach (var outputItem in Output)
                {
                    switch (outputItem.Type)
                    {
                        case LanguageKey.操作对象:
                            outputItem.IsShow = item.Item.Id == LanguageKey.包含.ToString() || item.Item.Id == LanguageKey.不包含.ToString();
                            break;
                        case LanguageKey.窗口大小:
                            outputItem.IsShow = item.Item.Id == LanguageKey.包含.ToString() || item.Item.Id == LanguageKey.不包含.ToString();
                            break;
                        case LanguageKey.内容来源:
                            outputItem.IsShow = item.Item.Id == LanguageKey.包含.ToString() || item.Item.Id == LanguageKey.不包含.ToString();
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Empty override: multi-select changes have no effect on this action.
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Empty override: button presses on item entries do nothing for this action.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// Empty override, so a call to UpdateUI does not recompute any visibility. IsShow flags
        /// change only inside SingleSelectChangedCmd.
        /// </summary>
        public override void UpdateUI()
        {

        }
        /// <summary>
        /// Builds each group in a local collection and stores it straight into its backing field.
        /// Because the setters are bypassed, no property change fires during construction. The
        /// order of the Add calls is the order of entries in each collection, and that is the order
        /// the loops in SingleSelectChangedCmd visit them.
        /// </summary>
        public StateAccessAtomicOperation() : base()
        {
            BindableCollection<AtomicOperationInfo> conventional = new BindableCollection<AtomicOperationInfo>();
            // The 类型 selector lists the seven Ids that SingleSelectChangedCmd compares against.
            // IsCanUseVariable is explicitly false on this entry only; no other entry sets it.
            conventional.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.类型,
                Title = LanguageUtil.GetValue(LanguageKey.类型),
                Tip = LanguageUtil.GetValue(LanguageKey.Type_Tips),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        // Ids are LanguageKey member names taken through ToString, which is the
                        // same form SingleSelectChangedCmd compares with. Renaming an enum member
                        // updates both sides, but changing how an Id is produced here without
                        // changing the comparisons would stop the visibility rules from matching.
                        Id = LanguageKey.包含.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.包含),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.等于.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.等于),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.范围.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.范围),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.可用.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.可用),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.存在.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.存在),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.不包含.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.不包含),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.不等于.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.不等于),
                    },
                },
                IsCanUseVariable = false,
            });
            // Each CanSingleInputSelect entry offers the same two choices, 文本 and 变量, with the Ids
            // again taken from LanguageKey member names.
            conventional.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.活动窗口,
                Title = LanguageUtil.GetValue(LanguageKey.活动窗口),
                Tip = LanguageUtil.GetValue(LanguageKey.Tips_18),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.文本.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.文本),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.变量.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.变量),
                    },
                },
            });
            conventional.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.当前窗口,
                Title = LanguageUtil.GetValue(LanguageKey.当前窗口),
                Tip = LanguageUtil.GetValue(LanguageKey.Tips_11),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.文本.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.文本),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.变量.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.变量),
                    },
                },
            });
            // Uses the same Type, 窗口大小, as the second Output entry. The visibility switch tells
            // the two apart only by which collection it is walking.
            conventional.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.窗口大小,
                Title = LanguageUtil.GetValue(LanguageKey.窗口大小),
                Tip = LanguageUtil.GetValue(LanguageKey.Tips_16),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.文本.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.文本),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.变量.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.变量),
                    },
                },
            });
            // 红点 uses the CheckBox template and has no Items, yet it is still shown or hidden by
            // the 包含/不包含 rule.
            conventional.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CheckBox,
                Type = LanguageKey.红点,
                Title = LanguageUtil.GetValue(LanguageKey.红点),
                Tip = LanguageUtil.GetValue(LanguageKey.HasRedDotColor_Tips),
            });
            conventional.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.鼠标形状,
                Title = LanguageUtil.GetValue(LanguageKey.鼠标形状),
                Tip = LanguageUtil.GetValue(LanguageKey.MouseCursorShape_Tips),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.文本.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.文本),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.变量.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.变量),
                    },
                },
            });
            conventional.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.比例,
                Title = LanguageUtil.GetValue(LanguageKey.比例),
                Tip = LanguageUtil.GetValue(LanguageKey.Scale_Tips),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.文本.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.文本),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.变量.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.变量),
                    },
                },
            });
            conventional.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.缩放比例,
                Title = LanguageUtil.GetValue(LanguageKey.缩放比例),
                Tip = LanguageUtil.GetValue(LanguageKey.ResolutionSizePercentage_Tips),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.文本.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.文本),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.变量.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.变量),
                    },
                },
            });
            // Unlike the neighbouring entries, 剪切板文本 sets no Tip.
            conventional.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.剪切板文本,
                Title = LanguageUtil.GetValue(LanguageKey.剪切板文本),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.文本.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.文本),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.变量.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.变量),
                    },
                },
            });
            conventional.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.调光比例,
                Title = LanguageUtil.GetValue(LanguageKey.调光比例),
                Tip = LanguageUtil.GetValue(LanguageKey.DimmingRatio_Tips),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.文本.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.文本),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.变量.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.变量),
                    },
                },
            });
            // 时段 is the only Conventional entry built on CanMultipleInputSelect. It is shown only
            // when 存在 is picked.
            conventional.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.CanMultipleInputSelect,
                Type = LanguageKey.时段,
                Title = LanguageUtil.GetValue(LanguageKey.时段),
                Tip = LanguageUtil.GetValue(LanguageKey.Tips_22),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.文本.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.文本),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.变量.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.变量),
                    },
                },
            });
            // Stored via the field rather than the Conventional property, so this first assignment
            // raises no notification.
            _conventional = conventional;


            BindableCollection<AtomicOperationInfo> output = new BindableCollection<AtomicOperationInfo>();
            // Every Output entry is a SingleSelect between 原值 and 变量. DefaultVariableType Text is
            // set on 操作对象 and 内容来源 but not on the 窗口大小 entry.
            output.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.操作对象,
                Title = LanguageUtil.GetValue(LanguageKey.操作对象),
                Tip = LanguageUtil.GetValue(LanguageKey.Output_Tip),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.原值.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.原值),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.变量.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.变量),
                    },
                },
                DefaultVariableType = VariableValueType.Text,
            });
            // Shares its Type with the Conventional 窗口大小 entry, but the second loop gives it the
            // 包含/不包含 rule instead of 等于/不等于.
            output.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.窗口大小,
                Title = LanguageUtil.GetValue(LanguageKey.窗口大小),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.原值.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.原值),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.变量.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.变量),
                    },
                },
            });
            output.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.内容来源,
                Title = LanguageUtil.GetValue(LanguageKey.内容来源),
                Items = new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.原值.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.原值),
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id = LanguageKey.变量.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.变量),
                    },
                },
                DefaultVariableType = VariableValueType.Text,
            });
            // Stored via the field rather than the Output property, so this first assignment
            // raises no notification.
            _output = output;

            BindableCollection<AtomicOperationInfo> other = new BindableCollection<AtomicOperationInfo>();
            // A single SingleInput entry with no Items or Tip. No visibility rule touches it, so
            // its IsShow stays at whatever AtomicOperationInfo starts with.
            other.Add(new AtomicOperationInfo()
            {
                TemplateType = AtomicOperationType.SingleInput,
                Type = LanguageKey.请输出自定义结果,
                Title = LanguageUtil.GetValue(LanguageKey.请输出自定义结果),
            });
            _other = other;
            // Written to the field rather than the property, so IsShowDelay starts true without
            // raising OnPropertyChanged. This constructor does not set IsDelay, Delay or
            // DelayIsError.
            _isShowDelay = true;
        }
    }
}
