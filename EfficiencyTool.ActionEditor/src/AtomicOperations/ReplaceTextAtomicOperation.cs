/*
 * Describes a replace-text step for the action editor. It has a fixed ActionType, a localized name
 * and tip, and groups of AtomicOperationInfo entries that a view can bind to through Conventional,
 * Advanced, Output and Other. Every settable property writes its backing field and calls
 * OnPropertyChanged only when the new value differs from the old one. The constructor is the only
 * code here that fills the groups, and it never assigns Advanced, so Advanced stays null. The
 * command overrides and UpdateUI leave all state as the constructor built it.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 替换文本原子操作
    /// </summary>
    public class ReplaceTextAtomicOperation : AtomicOperationBase
    {
        #region Properties
        /// <summary>
        /// 动作类型
        /// </summary>
        public override ActionType ActionType => ActionType.ReplaceText;

        /// <summary>
        /// 原子操作名称
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.ReplaceText);

        /// <summary>
        /// 提示
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.ReplaceYourCurrentTextOrSelectedText);

        /// <summary>
        /// 教程链接
        /// </summary>
        public override string TutorialUrl => "https://www.toolguide.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常用组
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        /// <summary>
        /// Equality is checked with object.Equals, which compares a BindableCollection by
        /// reference. Assigning a new collection with the same items still notifies, while
        /// assigning the same instance, or null over null, returns early.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get
            {
                return conventional;
            }
            set
            {
                if (Equals(conventional, value))
                {
                    return;
                }
                conventional = value;
                // The field is written before notifying, so a handler that reads Conventional
                // during OnPropertyChanged already sees the new collection.
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// 高级组
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;
        /// <summary>
        /// The constructor never assigns this group, so it reads null until something outside this
        /// class sets it, and consumers must handle a null group.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get
            {
                return advanced;
            }
            set
            {
                if (Equals(advanced, value))
                {
                    return;
                }
                advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <summary>
        /// 粘贴组
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output;
        /// <summary>
        /// After construction this group holds a single StoredVariableName entry.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get
            {
                return output;
            }
            set
            {
                if (Equals(output, value))
                {
                    return;
                }
                output = value;
                OnPropertyChanged(nameof(Output));
            }
        }
        /// <summary>
        /// 其他组
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other;
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get
            {
                return other;
            }
            set
            {
                if (Equals(other, value))
                {
                    return;
                }
                other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        /// <summary>
        /// 延迟
        /// </summary>
        private string delay;
        /// <summary>
        /// Delay is kept as raw text. string.Equals compares ordinally and case-sensitively, so
        /// "100" and " 100" count as different, as do null and an empty string. Nothing in this
        /// class parses the text or sets DelayIsError from it.
        /// </summary>
        public override string Delay
        {
            get
            {
                return delay;
            }
            set
            {
                if (string.Equals(delay, value))
                {
                    return;
                }
                delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        /// <summary>
        /// 是否延迟
        /// </summary>
        private bool isDelay;
        /// <summary>
        /// Starts false, so a new instance has delay off until it is set.
        /// </summary>
        public override bool IsDelay
        {
            get
            {
                return isDelay;
            }
            set
            {
                if (isDelay == value)
                {
                    return;
                }
                isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }


        /// <summary>
        /// 是否显示延迟（播放动作步骤否）
        /// </summary>
        private bool isShowDelay = true;
        /// <summary>
        /// Unlike the other flags this one starts true, so IsShowDelay reads true for a new
        /// instance until it is set to false.
        /// </summary>
        public override bool IsShowDelay
        {
            get
            {
                return isShowDelay;
            }
            set
            {
                if (isShowDelay == value)
                {
                    return;
                }
                isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }


        /// <summary>
        /// 延迟是否验证失败
        /// </summary>
        private bool delayIsError;
        /// <summary>
        /// The flag is only stored and notified here; no code in this class sets it.
        /// </summary>
        public override bool DelayIsError
        {
            get
            {
                return delayIsError;
            }
            set
            {
                if (delayIsError == value)
                {
                    return;
                }
                delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }
        #endregion

        #region Init
        /// <summary>
        /// 初始化
        /// </summary>
        public ReplaceTextAtomicOperation()
        {
            // Titles and tips are looked up through LanguageUtil once, here, and kept as strings,
            // whereas Name and Tip above call LanguageUtil on every read. Each collection stores
            // its entries in the order they are written.
            Conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // Variable use is offered with only one item, False, and IsCanUseVariable is
                    // set to false for this entry.
                    TemplateType= AtomicOperationType.SingleSelect,
                    Type = LanguageKey.UseVariable,
                    Title=LanguageUtil.GetValue(LanguageKey.UseVariable),
                    Tip=LanguageUtil.GetValue(LanguageKey.WhetherToEnableVariables),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Id holds the enum member name, so LanguageKey.False gives "False".
                            // It does not depend on what LanguageUtil returns for the Label.
                            Id=LanguageKey.False.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.False)
                        }
                    },
                    IsCanUseVariable=false
                },
                new AtomicOperationInfo
                {
                    TemplateType= AtomicOperationType.CanMultipleInputSelect,
                    Type =LanguageKey.SendTo,
                    Title=LanguageUtil.GetValue(LanguageKey.SendTo),
                    Tip=LanguageUtil.GetValue(LanguageKey.SendYourConvertedTextToAnotherLocationOrEditor),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // SendTo uses the multiple-choice input template with two items,
                            // Selected and ActiveWindow. The SendingMethod and
                            // OperationMaximumFrequency entries below repeat the same two Ids with
                            // the single-choice input template.
                            Id=LanguageKey.Selected.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Selected)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.ActiveWindow.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ActiveWindow)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType= AtomicOperationType.CanSingleInputSelect,
                    Type =LanguageKey.SendingMethod,
                    Title=LanguageUtil.GetValue(LanguageKey.SendingMethod),
                    Tip=LanguageUtil.GetValue(LanguageKey.SetHowToSendYourConvertedText),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // These are the same Ids as under SendTo, so code that looks up an
                            // item by Id must also check which entry's Type it belongs to.
                            Id=LanguageKey.Selected.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Selected)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.ActiveWindow.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ActiveWindow)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType= AtomicOperationType.CanSingleInputSelect,
                    Type =LanguageKey.OperationMaximumFrequency,
                    Title=LanguageUtil.GetValue(LanguageKey.OperationMaximumFrequency),
                    Tip=LanguageUtil.GetValue(LanguageKey.ExecuteTheSameActionContinuously),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Selected.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Selected)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.ActiveWindow.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ActiveWindow)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType= AtomicOperationType.SingleSelect,
                    Type = LanguageKey.InterceptQuantity,
                    Title=LanguageUtil.GetValue(LanguageKey.InterceptQuantity),
                    Tip=LanguageUtil.GetValue(LanguageKey.InterceptTheMaximumAmountOfText),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // InterceptQuantity is the second entry with IsCanUseVariable set to
                            // false. Its two items have the Ids "Full" and "Part".
                            Id=LanguageKey.Full.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Full)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.Part.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Part)
                        }
                    },
                    IsCanUseVariable=false
                }
            };
            // Output gets one entry, StoredVariableName, a single-choice list of Null and
            // ActiveWindow. The constructor assigns nothing to Advanced.
            Output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType =AtomicOperationType.SingleSelect,
                    Type =LanguageKey.StoredVariableName,
                    Title=LanguageUtil.GetValue(LanguageKey.StoredVariableName),
                    Tip=LanguageUtil.GetValue(LanguageKey.StoreYourConvertedTextToTheSpecifiedVariable),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The Id is the enum name "Null", which is a non-empty string and not
                            // a null reference.
                            Id=LanguageKey.Null.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Null)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.ActiveWindow.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ActiveWindow)
                        }
                    }
                }
            };
            // Other holds a free-text SingleInput entry for the text to replace. It sets neither
            // Tip nor Items, so both keep whatever defaults AtomicOperationInfo gives them.
            Other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.TextThatNeedToBeReplaced,
                    Title=LanguageUtil.GetValue(LanguageKey.TextThatNeedToBeReplaced),
                }
            };
        }
        #endregion

        #region Cmd
        /// <summary>
        /// Selection and input changes in any template need no follow-up for this operation, so
        /// these handlers leave the groups as the constructor built them.
        /// </summary>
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

        /// <summary>
        /// UpdateUI does nothing here, so calling it neither rebuilds the groups nor refreshes
        /// their titles.
        /// </summary>
        public override void UpdateUI()
        {

        }
        #endregion
    }
}
