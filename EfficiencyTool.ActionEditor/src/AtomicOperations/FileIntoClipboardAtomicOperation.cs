/*
 * Defines the editor-side settings for the file-into-clipboard action. It exposes a fixed action
 * type, a localized name and tip, four groups of AtomicOperationInfo entries (conventional,
 * advanced, output, other) and delay flags. The constructor fills the conventional, output and
 * other groups once, in that order, through the property setters. The advanced group is never
 * assigned here and stays null. Every settable property raises a change notification only when its
 * value actually changes. The selection, button and UpdateUI hooks inherited from
 * AtomicOperationBase have empty bodies, so choices made in these entries change nothing else on
 * this object.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// All state lives in instance fields with no static members, so two instances of this
    /// operation can be edited without affecting each other.
    /// </summary>
    public class FileIntoClipboardAtomicOperation : AtomicOperationBase
    {
        #region 属性
        /// <summary>
        /// 操作类别
        /// </summary>
        public override ActionType ActionType => ActionType.FileIntoClipboard;

        /// <summary>
        /// Looked up through LanguageUtil.GetValue on every read, so it follows the current
        /// language. The entry titles and labels built in the constructor are looked up only once,
        /// when the object is created.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.Menu_FileIntoClipboard);

        /// <summary>
        /// Evaluated on each read, like Name, rather than cached.
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.FileIntoClipboardCommandTip);

        /// <summary>
        /// A constant that is not passed through LanguageUtil, so it is the same for every language
        /// and the same value the QR-code operation returns.
        /// </summary>
        public override string TutorialUrl => "https://www.vendor.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常规
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;

        /// <summary>
        /// 常规
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            set
            {
                // The static Equals is true when both are null or both are the same instance, so
                // assigning the current collection again raises no PropertyChanged.
                if (Equals(_conventional, value))
                {
                    return;
                }
                _conventional = value;
                // Notifies only after the field is stored, so a listener that reads Conventional
                // sees the new collection.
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
            // No code in this class assigns the advanced group, so this returns null unless
            // outside code sets it.
            get => _advanced;
            set
            {
                // Same guard as Conventional: a repeated assignment of the same instance is
                // ignored.
                if (Equals(_advanced, value))
                {
                    return;
                }
                _advanced = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 变量
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output;

        /// <summary>
        /// 变量
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _output;
            set
            {
                // Null to null or same instance to same instance is treated as unchanged, and no
                // notification is raised.
                if (Equals(_output, value))
                {
                    return;
                }
                _output = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 其他
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other;

        /// <summary>
        /// 其他
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _other;
            set
            {
                // Same no-change guard as the other collection properties.
                if (Equals(_other, value))
                {
                    return;
                }
                _other = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 延迟
        /// </summary>
        private string _delay;

        /// <summary>
        /// 延迟
        /// </summary>
        public override string Delay
        {
            get => _delay;
            set
            {
                // The ordinal comparison is exact and culture-independent. "500" and " 500" count
                // as different and both notify, and null over null is ignored. The text is neither
                // parsed nor checked here, and DelayIsError is not touched by this setter.
                if (string.Equals(_delay, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _delay = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// 延迟
        /// </summary>
        private bool _isDelay;

        /// <summary>
        /// 延迟
        /// </summary>
        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                // A plain value comparison, so setting the same flag twice raises one notification
                // at most.
                if (_isDelay == value)
                {
                    return;
                }

                _isDelay = value;
                OnPropertyChanged();
            }
        }
        /// <summary>
        /// 显示延迟
        /// </summary>
        private bool _isShowDelay = true;

        /// <summary>
        /// 显示延迟
        /// </summary>
        public override bool IsShowDelay
        {
            // Starts as true from the field initializer, while the QR-code operation starts it as
            // false.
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
        /// 延迟错误
        /// </summary>
        private bool _delayIsError;

        /// <summary>
        /// 延迟错误
        /// </summary>
        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                // Only stores and notifies. Nothing in this class computes the error state from
                // Delay.
                if (_delayIsError == value)
                {
                    return;
                }

                _delayIsError = value;
                OnPropertyChanged();
            }
        }
        #endregion

        #region 构造器

        /// <summary>
        /// Assigning through the setters means each group raises PropertyChanged once while the
        /// object is being built. The notifications follow the order Conventional, Output, Other.
        /// </summary>
        public FileIntoClipboardAtomicOperation()
        {
            Conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The first conventional entry is a multiple-input select whose
                    // DefaultVariableType is Bool. It offers two choices; the second is labelled
                    // Custom.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.Addition,
                    Title = LanguageUtil.GetValue(LanguageKey.FileIntoClipboardMode),
                    Tip = LanguageUtil.GetValue(LanguageKey.FileIntoClipboardModeTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Id comes from the enum's ToString, so it is the member name
                            // "VariableName". Label is translated text, so code that matches a
                            // choice should compare Id, not Label.
                            Id = LanguageKey.VariableName.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.VariableName)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    },
                    DefaultVariableType = VariableValueType.Bool
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.File,
                    Title = LanguageUtil.GetValue(LanguageKey.OutputPaths),
                    Tip = LanguageUtil.GetValue(LanguageKey.OutputPathsTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // This single-input select has four choices: the same two as above,
                            // then All and VariableWithCommonFormats, each Id being that enum
                            // member's name. It defaults to Text.
                            Id = LanguageKey.VariableName.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.VariableName)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.All.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.All)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.VariableWithCommonFormats.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.VariableWithCommonFormats)
                        }
                    },
                    DefaultVariableType = VariableValueType.Text
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.EnableLog,
                    Title = LanguageUtil.GetValue(LanguageKey.TerminateOperation),
                    Tip = LanguageUtil.GetValue(LanguageKey.FailedToTerminateOperation),
                    IsChecked = true
                }
            };
            // The output group holds one single-select entry with Default and Custom choices and a
            // Text default type.
            Output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Size,
                    Title = LanguageUtil.GetValue(LanguageKey.Size),
                    Tip = LanguageUtil.GetValue(LanguageKey.AllowCustomQrcodeSize),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Id is the enum member name "Default", so it does not depend on the
                            // current language.
                            Id = LanguageKey.Default.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Default)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    },
                    DefaultVariableType = VariableValueType.Text
                }
            };
            // The other group holds one single-input entry with no Items list, so it offers no
            // predefined choices.
            Other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.SaveAsVariable,
                    Title = LanguageUtil.GetValue(LanguageKey.SaveAsVariable)
                }
            };
        }

        #endregion

        #region 方法

        /// <summary>
        ///  多输入框选择改变
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 单输入框选项改变
        /// </summary>
        /// <param name="item"></param>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 单选择改变
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 多选择改变
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 按钮命令
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// 更新UI
        /// </summary>
        public override void UpdateUI()
        {
        }

        #endregion
    }
}
