/*
 * Models the editor side of an action that pulls information out of file and folder paths. It
 * declares the action's type, localized name and tip, and builds four groups of option descriptors
 * (conventional, advanced, output, other) that a bound view renders as inputs. The constructor
 * fills each group once through the backing fields, and the overridden properties afterwards raise
 * change notifications only when a new value differs from the stored one. After construction, the
 * single-select handler reacts to the extraction-mode choice by switching the visibility of the
 * matching result options in the conventional group and of the entries in the output group.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Concrete AtomicOperationBase for ActionType.ExtractFilePathInfo; the base type supplies
    /// OnPropertyChanged and declares the members overridden here.
    /// </summary>
    public class ExtractFilePathInfoAtomicOperation : AtomicOperationBase
    {
        #region 字段

        /// <summary>
        /// Backing fields for the four option groups; the constructor assigns them directly, so no
        /// change notification is raised while the initial lists are built.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        private BindableCollection<AtomicOperationInfo> advanced;
        private BindableCollection<AtomicOperationInfo> output;
        private BindableCollection<AtomicOperationInfo> other;

        /// <summary>
        /// Delay state starts with null text and all three flags false until the constructor sets
        /// isShowDelay to true at its end.
        /// </summary>
        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;

        #endregion

        #region 属性

        /// <summary>
        /// Fixed per class, so every instance reports the same action type.
        /// </summary>
        public override ActionType ActionType => ActionType.ExtractFilePathInfo;
        /// <summary>
        /// Name and Tip call LanguageUtil on each get, so their text follows whatever LanguageUtil
        /// returns at the time of the read rather than at construction.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.ExtractFilePathInfoName);
        public override string Tip => LanguageUtil.GetValue(LanguageKey.ExtractFilePathInfoTip);

        /// <summary>
        /// Returns the same constant string on every call and, unlike Name and Tip, is not passed
        /// through LanguageUtil.
        /// </summary>
        public override string TutorialUrl { get { return "https://www.guides.example/guide/how-to-use-windows-shortcuts.html"; } }

        /// <summary>
        /// Each collection setter compares with static Equals and returns early when the value is
        /// unchanged, so OnPropertyChanged fires only for a different collection; adding, removing
        /// or editing items inside the current collection is not announced by this setter.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => conventional;
            set
            {
                if (Equals(conventional, value))
                {
                    return;
                }

                conventional = value;
                OnPropertyChanged();
            }
        }

        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => advanced;
            set
            {
                if (Equals(advanced, value))
                {
                    return;
                }

                advanced = value;
                OnPropertyChanged();
            }
        }

        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => output;
            set
            {
                if (Equals(output, value))
                {
                    return;
                }

                output = value;
                OnPropertyChanged();
            }
        }

        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => other;
            set
            {
                if (Equals(other, value))
                {
                    return;
                }

                other = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Compared with string.Equals, which is ordinal and accepts null on either side, so
        /// assigning null over null or identical text raises no notification.
        /// </summary>
        public override string Delay
        {
            get => delay;
            set
            {
                if (string.Equals(delay, value))
                {
                    return;
                }

                delay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The three delay flags follow the same pattern: assigning the current value is ignored,
        /// any other value is stored and announced.
        /// </summary>
        public override bool IsDelay
        {
            get => isDelay;
            set
            {
                if (isDelay == value)
                {
                    return;
                }

                isDelay = value;
                OnPropertyChanged();
            }
        }

        public override bool IsShowDelay
        {
            get => isShowDelay;
            set
            {
                if (isShowDelay == value)
                {
                    return;
                }

                isShowDelay = value;
                OnPropertyChanged();
            }
        }

        public override bool DelayIsError
        {
            get => delayIsError;
            set
            {
                if (delayIsError == value)
                {
                    return;
                }

                delayIsError = value;
                OnPropertyChanged();
            }
        }

        #endregion

        #region 操作初始化

        /// <summary>
        /// Builds every option group once; titles, tips and item labels are looked up in
        /// LanguageUtil here, so they keep the text returned at construction time even though Name
        /// and Tip are read on each call.
        /// </summary>
        public ExtractFilePathInfoAtomicOperation()
        {
            conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // A single-select, so picking a mode reaches SingleSelectChangedCmd with this
                    // entry; IsCanUseVariable is false, so the mode is chosen from the list rather
                    // than supplied by a variable.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ExtractFileFolderNumber,
                    Title = LanguageUtil.GetValue(LanguageKey.ExtractFileFolderNumber),
                    Tip = LanguageUtil.GetValue(LanguageKey.ExtractFileFolderNumberTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Item Ids are the LanguageKey names produced by ToString, and
                            // SingleSelectChangedCmd compares the chosen Id against those same
                            // strings, so changing how an Id is built here breaks the visibility
                            // switching.
                            Id = LanguageKey.ExtractNumberFromPath.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ExtractNumberFromPath)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.PureNumber.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.PureNumber)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.PureLetter.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.PureLetter)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.PureFirstLetter.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.PureFirstLetter)
                        }
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MatchingMethod,
                    ValueTypes = new System.Collections.Generic.List<VariableValueType>()
                    {
                         VariableValueType.Enum,
                         VariableValueType.Numerical,
                         VariableValueType.Range,
                         VariableValueType.RandomNumber,
                         VariableValueType.Text,
                         VariableValueType.TimestampMilliseconds,
                         VariableValueType.TimestampSeconds
                    },
                    Title = LanguageUtil.GetValue(LanguageKey.MatchingMethod),
                    Tip = LanguageUtil.GetValue(LanguageKey.MatchingMethodTip),
                        Items = new BindableCollection<AtomicOperationItemInfo>
                        {
                            new AtomicOperationItemInfo
                            {
                                // The matching-method option accepts the listed variable value
                                // types and offers Yes and No; SingleSelectChangedCmd has no case
                                // for it, so its visibility is never changed there.
                                Id = LanguageKey.Yes.ToString(),
                                Label = LanguageUtil.GetValue(LanguageKey.Yes)
                            },
                            new AtomicOperationItemInfo
                            {
                                Id = LanguageKey.No.ToString(),
                                Label = LanguageUtil.GetValue(LanguageKey.No)
                            }
                        }
                },
                new AtomicOperationInfo
                {
                    TemplateType =AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.ResultFileFolderNumber,
                    Title = LanguageUtil.GetValue(LanguageKey.ResultFileFolderNumber),
                    Tip = LanguageUtil.GetValue(LanguageKey.ResultFileFolderNumberTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The result-number option; SingleSelectChangedCmd makes it visible
                            // only when the chosen mode Id equals PureNumber.
                            Id = LanguageKey.Yes.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.ResultFileFolderLetter,
                    Title = LanguageUtil.GetValue(LanguageKey.ResultFileFolderLetter),
                    Tip = LanguageUtil.GetValue(LanguageKey.ResultFileFolderLetterTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The result-letter option; SingleSelectChangedCmd makes it visible
                            // only when the chosen mode Id equals PureLetter.
                            Id = LanguageKey.Yes.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.ResultFileFolderPinYinHead,
                    Title = LanguageUtil.GetValue(LanguageKey.ResultFileFolderPinYinHead),
                    Tip = LanguageUtil.GetValue(LanguageKey.ResultFileFolderPinYinHeadTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The ResultFileFolderPinYinHead option; SingleSelectChangedCmd makes
                            // it visible only when the chosen mode Id equals PureFirstLetter.
                            Id = LanguageKey.Yes.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    }
                },
                // 是否跳过隐藏文件、文件夹，默认选中
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.SkipHidesFile,
                    Title = LanguageUtil.GetValue(LanguageKey.SkipHidesFile),
                    Tip = LanguageUtil.GetValue(LanguageKey.SkipHidesFileTip),
                    IsChecked = true
                }
            };

            // The advanced group holds one single-select with Stop and No items; its
            // DefaultVariableType is Numerical, the only entry in this class that sets one.
            advanced = new BindableCollection<AtomicOperationInfo>
            {
                // 解析失败后处理方式
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.WhenParsingFails,
                    Title = LanguageUtil.GetValue(LanguageKey.WhenParsingFails),
                    Tip = LanguageUtil.GetValue(LanguageKey.WhenParsingFailsTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Stop.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Stop)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                    DefaultVariableType = VariableValueType.Numerical
                }
            };

            // In the output group, the first four entries are shown only for the
            // ExtractNumberFromPath mode and OutputNumber only for the other modes, as set in
            // SingleSelectChangedCmd; every entry offers the same Stop and No item pair.
            output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.OutputStandardExtraction,
                    Title = LanguageUtil.GetValue(LanguageKey.OutputStandardExtraction),
                    Tip = LanguageUtil.GetValue(LanguageKey.OutputStandardExtractionTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Stop.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Stop)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.OutputCommonExtraction,
                    Title = LanguageUtil.GetValue(LanguageKey.OutputCommonExtraction),
                    Tip = LanguageUtil.GetValue(LanguageKey.OutputCommonExtractionTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Stop.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Stop)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.OutputFullPath,
                    Title = LanguageUtil.GetValue(LanguageKey.OutputFullPath),
                    Tip = LanguageUtil.GetValue(LanguageKey.OutputFullPathTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Stop.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Stop)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.OutputDateTimeValue,
                    Title = LanguageUtil.GetValue(LanguageKey.OutputDateTimeValue),
                    Tip = LanguageUtil.GetValue(LanguageKey.OutputDateTimeValueTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Stop.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Stop)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.OutputNumber,
                    Title = LanguageUtil.GetValue(LanguageKey.OutputNumber),
                    Tip = LanguageUtil.GetValue(LanguageKey.OutputNumberTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Stop.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Stop)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    }
                }
            };

            // The other group holds a single free-text input for the output variable, with no
            // items and no tip set.
            other = new BindableCollection<AtomicOperationInfo>
            {
                // 输出到变量
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.OutputVariable,
                    Title = LanguageUtil.GetValue(LanguageKey.OutputVariable)
                }
            };

            // Written to the field, not the property, so no notification is raised; the delay
            // controls start visible while IsDelay stays false.
            isShowDelay = true;
        }
        #endregion

        #region 操作事件

        // 多选输入选中改变
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        // 单选输入选中改变
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        // 单选选中改变
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Only the extraction-mode selector drives visibility; a change on any other
            // single-select passes through this method with no effect.
            if (item.Type== LanguageKey.ExtractFileFolderNumber)
            {
                // item.Item.Id is read for each matching entry, so item.Item must be non-null when
                // this branch runs or a NullReferenceException is thrown.
                foreach (AtomicOperationInfo info in Conventional)
                {
                    // Entries with no case here, such as the matching method and the hidden-file
                    // checkbox, keep their current IsShow value.
                    switch (info.Type)
                    {
                        case LanguageKey.ResultFileFolderNumber:
                            // For a pure mode exactly one result option becomes visible; for
                            // ExtractNumberFromPath none of the three matches and all are hidden.
                            // Example: choosing PureLetter sets this to false, the letter option
                            // to true and the pinyin-head option to false.
                            info.IsShow = item.Item.Id == LanguageKey.PureNumber.ToString();
                            break;
                        case LanguageKey.ResultFileFolderLetter:
                            info.IsShow = item.Item.Id == LanguageKey.PureLetter.ToString();
                            break;
                        case LanguageKey.ResultFileFolderPinYinHead:
                            info.IsShow = item.Item.Id == LanguageKey.PureFirstLetter.ToString();
                            break;
                    }
                }

                // Output visibility follows a complementary pattern: ExtractNumberFromPath shows
                // the four extraction outputs and hides OutputNumber, while any other Id, for
                // example PureNumber, hides those four and shows OutputNumber.
                foreach (AtomicOperationInfo info in Output)
                {
                    switch (info.Type)
                    {
                        case LanguageKey.OutputStandardExtraction:
                        case LanguageKey.OutputCommonExtraction:
                        case LanguageKey.OutputFullPath:
                        case LanguageKey.OutputDateTimeValue:
                            // The stacked cases share this one assignment, so all four extraction
                            // outputs always switch together.
                            info.IsShow = item.Item.Id == LanguageKey.ExtractNumberFromPath.ToString();
                            break;
                        case LanguageKey.OutputNumber:
                            // Uses inequality, so every Id other than ExtractNumberFromPath shows
                            // this entry, including any Id the selector might gain later.
                            info.IsShow = item.Item.Id != LanguageKey.ExtractNumberFromPath.ToString();
                            break;
                    }

                }

            }
        }

        // 多选选中改变
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {

        }

        // 按钮事件
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {

        }

        public override void UpdateUI()
        {

        }

        #endregion
    }
}
