/*
 * Defines the editor-side settings for the generate-QR-code action. It exposes a fixed action
 * type, a localized name and tip, grouped AtomicOperationInfo entries and delay flags. The
 * constructor fills the conventional, output and other groups once through their setters, and each
 * setter notifies only on a real change. The advanced group is never assigned and stays null. The
 * delay section starts hidden here, because IsShowDelay defaults to false. The inherited
 * selection, button and UpdateUI hooks have empty bodies, so choices in these entries trigger
 * nothing further on this object.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Only instance fields hold state, so each action step gets its own independent set of
    /// entries.
    /// </summary>
    public class GenerateQRCodeAtomicOperation : AtomicOperationBase
    {
        #region 属性
        /// <summary>
        /// 操作类别
        /// </summary>
        public override ActionType ActionType => ActionType.GenerateQRCode;

        /// <summary>
        /// LanguageUtil.GetValue runs on each read, so the name tracks the current language. The
        /// constructor's labels are fixed when the object is built.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.Menu_GenerateQRCode);

        /// <summary>
        /// Looked up on each read, like Name, with no caching.
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.GenerateQRCodeCommandTip);

        /// <summary>
        /// A constant that is not localized and is identical to the file-into-clipboard operation's
        /// value.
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
                // True for two nulls or the same instance, so assigning the current collection
                // again is silent.
                if (Equals(_conventional, value))
                {
                    return;
                }
                _conventional = value;
                // Raised after the field is updated, so listeners observe the new collection.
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
            // Never set inside this class, so it is null unless outside code assigns it.
            get => _advanced;
            set
            {
                // The same same-instance guard as the other collection properties.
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
                // Reassigning the same collection raises no notification.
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
                // The same no-change guard as above.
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
                // The comparison is ordinal, so differences in case or spacing count as changes.
                // For example, "1000" followed by "1000 " notifies twice. The value is stored
                // unvalidated.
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
                // A boolean comparison, so only a real toggle raises PropertyChanged.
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
        private bool _isShowDelay = false;

        /// <summary>
        /// 显示延迟
        /// </summary>
        public override bool IsShowDelay
        {
            // Starts as false from the field initializer, unlike the file-into-clipboard
            // operation, which starts it as true.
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
                // Only stores the flag. This class never derives it from Delay.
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
        /// Each assignment goes through a setter, so construction raises PropertyChanged for
        /// Conventional, then Output, then Other.
        /// </summary>
        public GenerateQRCodeAtomicOperation()
        {
            Conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The content entry is a single-input select with two choices, the second
                    // labelled Custom. It sets no DefaultVariableType, so it keeps whatever
                    // default AtomicOperationInfo gives that property.
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.QRCodeContent,
                    Title = LanguageUtil.GetValue(LanguageKey.GetContent),
                    Tip = LanguageUtil.GetValue(LanguageKey.GetContentTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The Id is the enum member name "VariableName" from ToString, which
                            // stays stable across languages, while Label is the translated display
                            // text.
                            Id = LanguageKey.VariableName.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.VariableName)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.TerminateOperation,
                    Title = LanguageUtil.GetValue(LanguageKey.TerminateOperation),
                    Tip = LanguageUtil.GetValue(LanguageKey.FailedToTerminateOperation)
                }
            };
            // The output group holds two single-select entries, each offering Default and Custom.
            // Only the first sets DefaultVariableType, to Text.
            Output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The size entry's tip comes from the AllowCustomQrcodeSize key, which pairs
                    // with its Custom choice.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Size,
                    Title = LanguageUtil.GetValue(LanguageKey.Size),
                    Tip = LanguageUtil.GetValue(LanguageKey.AllowCustomQrcodeSize),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The Id "Default" is the enum member's name, so it does not change
                            // with the language.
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
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.GenerateQRCodeGraph,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable),
                    Tip = LanguageUtil.GetValue(LanguageKey.VariableType),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The second entry reuses the same two Ids, "Default" and "Custom".
                            // Code that tells the two lists apart has to use the entry's Type, not
                            // the item Id.
                            Id = LanguageKey.Default.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Default)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                }
            };
            // The other group holds one single-input entry with no Items, so it has no predefined
            // choices.
            Other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // Uses the same SaveAsVariable key for both Type and Title, so the title's
                    // translated text comes from the same key that identifies the entry.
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
