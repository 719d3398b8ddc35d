/*
 * Defines the editor panel for one atomic operation whose ActionType is OpenInternetBrowserAction.
 * The constructor builds the option descriptors that a view binds to, grouped as conventional,
 * output and other, and turns on the delay display. The public properties and their setters then
 * carry those groups and the delay settings to the view. Each setter stores the new value and
 * raises a change notification only when it differs from the stored one, so bound controls refresh
 * only on real changes.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using Stylet;

using EfficiencyTool.Common.Utils;

using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class RunJavascriptCodeAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// The editor uses this value to match this panel to a stored action of the
        /// OpenInternetBrowserAction kind.
        /// </summary>
        public override ActionType ActionType => ActionType.OpenInternetBrowserAction;

        /// <summary>
        /// Name and Tip are expression-bodied, so LanguageUtil.GetValue runs again on every read
        /// instead of being cached in a field.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.OpenBrowser);

        public override string Tip => LanguageUtil.GetValue(LanguageKey.OpenBrowserTip);

        public override string TutorialUrl => "https://www.vendor.example/guide/how-to-use-windows-shortcuts.html";

        private BindableCollection<AtomicOperationInfo> conventional;
        /// <summary>
        /// Each collection setter compares with object.Equals, which for BindableCollection means
        /// reference equality. Assigning the same instance is therefore ignored, while a new
        /// instance with identical contents still notifies the view.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => conventional;
            set
            {
                // If the field and value are both null, or are the same instance, the method
                // returns here and raises no notification.
                if (Equals(conventional, value))
                {
                    return;
                }
                conventional = value;
                // Using nameof keeps the notified name tied to the property, so renaming the
                // property cannot leave bindings listening for a stale name.
                OnPropertyChanged(nameof(Conventional));
            }
        }

        private BindableCollection<AtomicOperationInfo> advanced;
        /// <summary>
        /// The constructor never fills advanced, so it keeps its default until something assigns
        /// this property.
        /// </summary>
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
                OnPropertyChanged(nameof(Advanced));
            }
        }

        private BindableCollection<AtomicOperationInfo> output;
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
                OnPropertyChanged(nameof(Output));
            }
        }

        private BindableCollection<AtomicOperationInfo> @other;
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
                OnPropertyChanged(nameof(Other));
            }
        }

        private string delay;
        /// <summary>
        /// The delay is kept as raw text and is never parsed or validated in this class.
        /// DelayIsError is a separate flag with its own setter.
        /// </summary>
        public override string Delay
        {
            get => delay;
            set
            {
                // string.Equals here is ordinal, case-sensitive and null-safe. For example, "500"
                // to "0500" counts as a change and notifies, while null to null does not.
                if (string.Equals(delay, value))
                {
                    return;
                }
                delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        private bool isDelay;
        /// <summary>
        /// IsDelay, IsShowDelay and DelayIsError use the same guard. Setting a flag to the value it
        /// already has raises nothing.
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
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        private bool isShowDelay;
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
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        private bool delayIsError;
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
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
            //切换
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            //切换
        }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
            //切换
        }

        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
            //点击按钮
        }

        public override void UpdateUI()
        {
            //界面更新
        }

        /// <summary>
        /// The constructor writes the backing fields directly instead of going through the setters,
        /// so no PropertyChanged events fire during construction. It ends by setting isShowDelay to
        /// true, so the delay display starts on. Delay is left null and IsDelay false.
        /// </summary>
        public RunJavascriptCodeAtomicOperation()
        {
            //常规
            conventional = new BindableCollection<AtomicOperationInfo>()
            {
                //浏览器类型
                new AtomicOperationInfo()
                {
                    // This descriptor offers two choices in a multiple-input-select template. Each
                    // Id comes from the enum name through ToString, so LanguageKey.On gives the Id
                    // "On". That Id stays the same in every language, while the Label carries the
                    // localized text.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.BrowserType,
                    Title = LanguageUtil.GetValue(LanguageKey.BrowserType),
                    Tip =LanguageUtil.GetValue(LanguageKey.CurrentWindowTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id =LanguageKey.BrowserDefault.ToString(),
                            Label =LanguageUtil.GetValue(LanguageKey.BrowserDefault),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id =LanguageKey.On.ToString(),
                            Label =LanguageUtil.GetValue(LanguageKey.On),
                        },
                    },
                },

                //隐藏窗口
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.HideWindow,
                    Title = LanguageUtil.GetValue(LanguageKey.HideWindow),
                    Tip = LanguageUtil.GetValue(LanguageKey.BrowserHideWindowTip),
                },
            };
            //输出
            output = new BindableCollection<AtomicOperationInfo>()
            {
                //使用Variable变量保存
                new AtomicOperationInfo()
                {
                    // This is a single-select Off/On choice whose DefaultVariableType is
                    // WindowInput, so it also carries a default variable kind for the view to use.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.UsEVariableSave,
                    Title = LanguageUtil.GetValue(LanguageKey.UsEVariableSave),
                    Tip = LanguageUtil.GetValue(LanguageKey.UsEVariableSaveTip),
                    DefaultVariableType =VariableValueType.WindowInput,
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id =LanguageKey.Off.ToString(),
                            Label =LanguageUtil.GetValue(LanguageKey.Off),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id =LanguageKey.On.ToString(),
                            Label =LanguageUtil.GetValue(LanguageKey.On),
                        },
                    },
                },
                //变量保存名
                new AtomicOperationInfo()
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.VariableSaveName,
                    Title = LanguageUtil.GetValue(LanguageKey.VariableSaveName),
                    Tip = LanguageUtil.GetValue(LanguageKey.ImageProcessingOperationSaveVariableTitleTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // This repeats the Off/On pair from the descriptor above, with string
                            // Ids taken from the enum names and localized labels.
                            Id =LanguageKey.Off.ToString(),
                            Label =LanguageUtil.GetValue(LanguageKey.Off),
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id =LanguageKey.On.ToString(),
                            Label =LanguageUtil.GetValue(LanguageKey.On),
                        },
                    },
                },
            };
            //其他
            other = new BindableCollection<AtomicOperationInfo>()
            {
                //单个输入
                new AtomicOperationInfo()
                {
                    // This single-input descriptor sets no Tip and no Items, so only its template,
                    // type key and localized title are filled.
                    TemplateType=AtomicOperationType.SingleInput,
                    Type=LanguageKey.ToUseAUniqueString,
                    Title=LanguageUtil.GetValue(LanguageKey.ToUseAUniqueString),
                },
            };
            //勾选显示延迟时间
            isShowDelay = true;
        }
    }
}
