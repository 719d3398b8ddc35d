/*
 * Describes one editor action as data: bindable lists of form-field descriptors (Conventional,
 * Advanced, Output, Other), each tagged with a TemplateType naming its input kind, plus four
 * delay-related values. Field initializers fill Conventional, Output and Other when the instance
 * is built, while Advanced stays null until something assigns it. Every property setter skips the
 * change notification when the new value equals the old one. The only logic beyond storage is
 * SingleSelectChangedCmd. It reacts to the match-type choice by flipping IsShow on particular
 * Conventional entries, so those visibility flags are only correct after that call runs for the
 * current selection.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 多字段表单式
    /// </summary>
    public class MultiFieldFormsAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Expression-bodied, so every read returns MultiFieldForms, which ties this class to that
        /// action kind.
        /// </summary>
        public override ActionType ActionType => ActionType.MultiFieldForms;
        /// <summary>
        /// Expression-bodied, so the localized name and the tip below are looked up through
        /// LanguageUtil again on each read rather than stored once.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.MultiFieldForms);
        public override string Tip => LanguageUtil.GetValue(LanguageKey.MultiFieldFormsTip);

        public override string TutorialUrl => "https://www.guides.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常规
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional = new BindableCollection<AtomicOperationInfo>
        {
            new AtomicOperationInfo
            {
                // These are instance field initializers, so every LanguageUtil.GetValue call in
                // the list runs once per constructed object, in the language active at that
                // moment. This first entry is the match-type selector whose choice drives IsShow
                // on the Horizontal, Position and Records entries below. It has variables turned
                // off, so it only offers its three fixed options.
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.ProjectMatchType,
                Title = LanguageUtil.GetValue(LanguageKey.ProjectMatchType),
                Tip = LanguageUtil.GetValue(LanguageKey.ProjectMatchTypeTip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Item Ids are LanguageKey member names turned into strings.
                        // SingleSelectChangedCmd compares the chosen Id against the same ToString
                        // values, so both sides follow any rename of the enum member.
                        Id = LanguageKey.ProjectExactMatch.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.ProjectExactMatch)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.ProjectSectionalMatch.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.ProjectSectionalMatch)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.ProjectFuzzyMatch.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.ProjectFuzzyMatch)
                    }
                },
                IsCanUseVariable = false
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.Horizontal,
                Title = LanguageUtil.GetValue(LanguageKey.Horizontal),
                Tip = LanguageUtil.GetValue(LanguageKey.HorizontalTip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Horizontal is shown only when sectional or fuzzy matching is chosen. Its
                        // default variable type is Number, unlike the AbsoluteTime delay entries
                        // and the Int pointer entry.
                        Id = LanguageKey.LeftAlign.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.LeftAlign)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Center.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Center)
                    }
                },
                DefaultVariableType = VariableValueType.Number
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.Vertical,
                Title = LanguageUtil.GetValue(LanguageKey.Vertical),
                Tip = LanguageUtil.GetValue(LanguageKey.VerticalTip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Vertical looks like Horizontal but is not among the types
                        // SingleSelectChangedCmd switches on, so its IsShow never follows the
                        // match type. It starts with the localized default-value text as its
                        // input.
                        Id = LanguageKey.LeftAlign.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.LeftAlign)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Center.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Center)
                    }
                },
                InputValue = LanguageUtil.GetValue(LanguageKey.DefaultValue)
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.Button,
                Type = LanguageKey.Position,
                Title = LanguageUtil.GetValue(LanguageKey.Position),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // The Position button is shown only for exact matching. Its item Id reuses
                        // the Position key, while its label comes from the pick key.
                        Id = LanguageKey.Position.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.PositionPick)
                    }
                }
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.Button,
                Type = LanguageKey.Records,
                Title = LanguageUtil.GetValue(LanguageKey.Records),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // This Button and the CanMultipleInputSelect entry after it share Type
                        // Records, so SingleSelectChangedCmd tells them apart by TemplateType: the
                        // button shows for sectional matching, the multi-select for fuzzy
                        // matching, and neither shows for exact matching.
                        Id = LanguageKey.Records.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.PositionPick)
                    }
                }
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CanMultipleInputSelect,
                Type = LanguageKey.Records,
                Title = LanguageUtil.GetValue(LanguageKey.Records),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Its title comes from the Records key but its tip from
                        // ProcessingLevelTip, so changing one key does not change the other.
                        Id = LanguageKey.LeftAlign.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.LeftAlign)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Center.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Center)
                    }
                },
                Tip = LanguageUtil.GetValue(LanguageKey.ProcessingLevelTip)
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CanMultipleInputSelect,
                Type = LanguageKey.ClickMode,
                Title = LanguageUtil.GetValue(LanguageKey.ClickMode),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // ClickMode is not switched on by the match-type handler, so its
                        // visibility does not depend on the match choice.
                        Id = LanguageKey.LeftAlign.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.LeftAlign)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Center.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Center)
                    }
                },
                Tip = LanguageUtil.GetValue(LanguageKey.MouseDoubleTip)
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.Delay,
                Title = LanguageUtil.GetValue(LanguageKey.Delay),
                Tip = LanguageUtil.GetValue(LanguageKey.DelayTip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // The delay and the random-interval entry below are pre-filled as the
                        // strings "100" and "500" with AbsoluteTime as their default variable
                        // type. Any number in them is only what later code reads from that text.
                        Id = LanguageKey.LeftAlign.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.LeftAlign)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Center.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Center)
                    }
                },
                InputValue = "100",
                DefaultVariableType = VariableValueType.AbsoluteTime
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.DelayRandomInterval,
                Title = LanguageUtil.GetValue(LanguageKey.DelayRandomInterval),
                Tip = LanguageUtil.GetValue(LanguageKey.DelayRandomIntervalTip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.LeftAlign.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.LeftAlign)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Center.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Center)
                    }
                },
                InputValue = "500",
                DefaultVariableType = VariableValueType.AbsoluteTime
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CheckBox,
                Type = LanguageKey.OperationSuccess,
                Title = LanguageUtil.GetValue(LanguageKey.OperationSuccess),
                Tip = LanguageUtil.GetValue(LanguageKey.OperationSuccessTip)
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.MousePointer,
                Title = LanguageUtil.GetValue(LanguageKey.MousePointer),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        // Of the Conventional selectors, only this one offers four options; the
                        // two extra items use mouse-pointer keys for both Id and label. The
                        // click-sound checkbox after it starts checked.
                        Id = LanguageKey.LeftAlign.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.LeftAlign)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Center.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Center)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.MousePointerWorkInBackground.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.MousePointerWorkInBackground)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.MousePointerBusy.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.MousePointerBusy)
                    }
                },
                DefaultVariableType = VariableValueType.Int
            },
            new AtomicOperationInfo
            {
                TemplateType = AtomicOperationType.CheckBox,
                Type = LanguageKey.EnableClickSound,
                Title = LanguageUtil.GetValue(LanguageKey.EnableClickSound),
                Tip = LanguageUtil.GetValue(LanguageKey.EnableClickSoundTip),
                IsChecked = true
            }
        };

        /// <summary>
        /// 常规
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            // Returns the list built by the initializer; SingleSelectChangedCmd edits its entries
            // in place through this getter rather than swapping the list.
            get { return _conventional; }
            set
            {
                // Static Equals is true for the same instance or two nulls, and otherwise defers
                // to the list's own Equals. Reassigning the current list raises no
                // PropertyChanged, while assigning another list replaces all entries at once and
                // notifies.
                if (Equals(_conventional, value)) return;
                _conventional = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 高级
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;

        /// <summary>
        /// 高级
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            // _advanced has no initializer, so this returns null until a list is assigned; code
            // that walks Advanced has to allow for null.
            get { return _advanced; }
            set
            {
                // Same identity check as Conventional: assigning null while already null, or the
                // same instance again, raises nothing.
                if (Equals(_advanced, value)) return;
                _advanced = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 输出
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output = new BindableCollection<AtomicOperationInfo>
        {
            new AtomicOperationInfo
            {
                // The only output field, a single-select of output value type whose default
                // variable type is Int.
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.OutputValueType,
                Title = LanguageUtil.GetValue(LanguageKey.OutputValueType),
                Tip = LanguageUtil.GetValue(LanguageKey.OutputValueTypeTip),
                Items = new BindableCollection<AtomicOperationItemInfo>
                {
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.OutputText.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.OutputText)
                    },
                    new AtomicOperationItemInfo
                    {
                        Id = LanguageKey.Center.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Center)
                    }
                },
                DefaultVariableType = VariableValueType.Int
            }
        };

        /// <summary>
        /// 输出
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get { return _output; }
            set
            {
                // Replacing Output notifies only on the list reference; edits to entries inside
                // the list do not pass through this setter.
                if (Equals(_output, value)) return;
                _output = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 其他
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other = new BindableCollection<AtomicOperationInfo>
        {
            new AtomicOperationInfo
            {
                // A single text-input entry with no Items list, unlike the select entries above.
                TemplateType = AtomicOperationType.SingleInput,
                Type = LanguageKey.TextTest,
                Title = LanguageUtil.GetValue(LanguageKey.TextTest)
            }
        };

        /// <summary>
        /// 其他
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get { return _other; }
            set
            {
                if (Equals(_other, value)) return;
                _other = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Backing fields for the delay overrides. By C# defaults _delay starts null and _isDelay
        /// and _delayIsError start false, while _isShowDelay is set to start true.
        /// </summary>
        private string _delay;
        private bool _isDelay;
        private bool _isShowDelay = true;
        private bool _delayIsError;

        public override string Delay
        {
            get => _delay;
            set
            {
                // string.Equals here compares ordinally and treats two nulls as equal, so setting
                // null on a null delay or repeating the same text raises no PropertyChanged.
                if (string.Equals(_delay, value)) return;
                _delay = value;
                OnPropertyChanged();
            }
        }

        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                // Bool setters below follow one pattern: notify only on a real flip, so repeated
                // writes of the same flag cause no UI churn.
                if (_isDelay == value) return;
                _isDelay = value;
                OnPropertyChanged();
            }
        }

        public override bool IsShowDelay
        {
            get => _isShowDelay;
            set
            {
                if (_isShowDelay == value) return;
                _isShowDelay = value;
                OnPropertyChanged();
            }
        }

        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                if (_delayIsError == value) return;
                _delayIsError = value;
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// Empty here, so a multi-input selection change alters no other field; only
        /// SingleSelectChangedCmd links fields together.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Only a change to the ProjectMatchType selector has an effect; for any other selector the
        /// method returns without touching Conventional.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            if (item.Type == LanguageKey.ProjectMatchType)
            {
                // Worked cases. Fuzzy chosen: Horizontal shown, Position hidden, Records button
                // hidden, Records multi-select shown. Sectional: Horizontal shown, Position
                // hidden, Records button shown, multi-select hidden. Exact: Position shown and the
                // other three hidden. Types without a case keep their IsShow.
                foreach (AtomicOperationInfo x in Conventional)
                    switch (x.Type)
                    {
                        case LanguageKey.Horizontal:
                            // item.Item must be set when this runs, since its Id is read for each
                            // matching entry. A null Item throws at the first Horizontal, Position
                            // or Records entry reached.
                            x.IsShow = item.Item.Id == LanguageKey.ProjectSectionalMatch.ToString() ||
                                       item.Item.Id == LanguageKey.ProjectFuzzyMatch.ToString();
                            break;
                        // 点选
                        case LanguageKey.Position:
                            x.IsShow = item.Item.Id == LanguageKey.ProjectExactMatch.ToString();
                            break;
                        case LanguageKey.Records:
                            // Both Records entries reach this case; TemplateType is the only field
                            // that separates the Button from the CanMultipleInputSelect entry.
                            if (x.TemplateType == AtomicOperationType.Button)
                                x.IsShow = item.Item.Id == LanguageKey.ProjectSectionalMatch.ToString();
                            else
                                x.IsShow = item.Item.Id == LanguageKey.ProjectFuzzyMatch.ToString();
                            break;
                    }
            }
        }

        /// <summary>
        /// Empty here, like the other change handlers besides SingleSelectChangedCmd, so
        /// multi-select changes leave every IsShow as it was.
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Empty, so pressing the Position or Records buttons does nothing within this class.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// Empty, so visibility is not recomputed here; it changes only when SingleSelectChangedCmd
        /// runs for the match-type selector.
        /// </summary>
        public override void UpdateUI()
        {
        }
    }
}
