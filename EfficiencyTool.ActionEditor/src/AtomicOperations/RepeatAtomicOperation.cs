/*
 * Describes a repeat step for the editor: option groups that the UI renders as templated inputs,
 * plus delay settings. The constructor fills the Conventional, Output and Other groups with
 * AtomicOperationInfo entries. In each entry, TemplateType picks the input template and Items
 * lists the selectable sources. Each overridden property raises a change notification only when
 * the assigned value differs, so bindings refresh once per real change. The selection, button and
 * UpdateUI overrides have empty bodies, so this data stays as the constructor or a binding set it.
 */
using System;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations {
    /// <summary>
    /// Supplies a fixed ActionType, a localized Name and Tip, and the option groups through the
    /// base class's overridable members; the Advanced group is the one the constructor leaves
    /// unset.
    /// </summary>
    public class RepeatAtomicOperation : AtomicOperationBase {
        #region 属性

        /// <summary>
        /// 常用动作
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;

        /// <summary>
        /// 高级动作
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;

        /// <summary>
        /// 输出动作
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output;

        /// <summary>
        /// 其它动作
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other;

        /// <summary>
        /// 延时时间
        /// </summary>
        private string delay;

        /// <summary>
        /// 是否延时
        /// </summary>
        private bool isDelay = false;

        /// <summary>
        /// 是否显示延时
        /// </summary>
        private bool isShowDelay;

        /// <summary>
        /// 延时时间是否错误
        /// </summary>
        private bool delayIsError = false;
        #endregion

        #region 重写属性
        /// <summary>
        /// 动作类型
        /// </summary>
        public override ActionType ActionType => ActionType.重复执行流程;

        /// <summary>
        /// 名称
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.RepeatAction);

        /// <summary>
        /// 提示
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.RepeatActionTip);

        /// <summary>
        /// 教程地址
        /// </summary>
        public override string TutorialUrl => "https://www.vendor.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// The constructor writes the conventional field directly, so no Conventional notification
        /// fires for the initial collection.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional {
            get => this.conventional;
            set {
                // Static Equals accepts null on either side, and the collections compare by
                // reference, so assigning a new collection with the same items still notifies.
                if (Equals(this.conventional, value) == true)
                    return;
                this.conventional = value;
                // The literal name must match the property name, or bindings on Conventional will
                // not refresh.
                this.OnPropertyChanged("Conventional");
            }
        }

        /// <summary>
        /// The constructor never assigns advanced, so this getter returns null until a caller sets
        /// a collection.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced {
            get => this.advanced;
            set {
                if (Equals(this.advanced, value) == true)
                    return;
                this.advanced = value;
                this.OnPropertyChanged("Advanced");
            }
        }

        /// <summary>
        /// The constructor fills the output field directly with one entry, so no Output
        /// notification fires for the initial value.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output {
            get => this.output;
            set {
                if (Equals(this.output, value) == true)
                    return;
                this.output = value;
                this.OnPropertyChanged("Output");
            }
        }

        /// <summary>
        /// The constructor fills the other field directly with one entry, so no Other notification
        /// fires for the initial value.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other {
            get => this.other;
            set {
                if (Equals(this.other, value) == true)
                    return;
                this.other = value;
                this.OnPropertyChanged("Other");
            }
        }

        /// <summary>
        /// The delay is kept as raw text; no parsing or range check happens here, and DelayIsError
        /// is a separate flag.
        /// </summary>
        public override string Delay {
            get => this.delay;
            set {
                // Ordinal comparison treats two nulls as equal, so setting null over null raises
                // nothing, while a difference only in letter case counts as a change.
                if (string.Equals(this.delay, value, StringComparison.Ordinal) == true)
                    return;
                this.delay = value;
                this.OnPropertyChanged("Delay");
            }
        }

        /// <summary>
        /// Starts false from its field initializer and changes only through this setter.
        /// </summary>
        public override bool IsDelay {
            get => this.isDelay;
            set {
                if (this.isDelay == value)
                    return;
                this.isDelay = value;
                this.OnPropertyChanged("IsDelay");
            }
        }

        /// <summary>
        /// The constructor sets the field to true, so views read true on their first binding
        /// without any notification.
        /// </summary>
        public override bool IsShowDelay {
            get => this.isShowDelay;
            set {
                if (this.isShowDelay == value)
                    return;
                this.isShowDelay = value;
                this.OnPropertyChanged("IsShowDelay");
            }
        }

        /// <summary>
        /// A plain flag for the view to show a delay error; nothing in this class sets it.
        /// </summary>
        public override bool DelayIsError {
            get => this.delayIsError;
            set {
                if (this.delayIsError == value)
                    return;
                this.delayIsError = value;
                this.OnPropertyChanged("DelayIsError");
            }
        }
        #endregion

        #region 构造方法
        /// <summary>
        /// Builds all option groups up front with localized titles and tips, so the text reflects
        /// the language active when the operation is created.
        /// </summary>
        public RepeatAtomicOperation() {
            // Four CanSingleInputSelect entries, each offering a default-variable item and a
            // custom-variable item. InputValue seeds the text box: repeat count starts at "1",
            // interval at "0" and sleep seconds at "1". The stop-condition entry sets no
            // InputValue, so it keeps whatever AtomicOperationInfo defaults to.
            this.conventional = new BindableCollection<AtomicOperationInfo> {
                new AtomicOperationInfo {
                    // Type holds a LanguageKey that identifies the entry, separate from the
                    // localized Title shown to users.
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.循环次数,
                    Title = LanguageUtil.GetValue(LanguageKey.RepeatCount),
                    Tip = LanguageUtil.GetValue(LanguageKey.RepeatCountTip),
                    Items = new BindableCollection<AtomicOperationItemInfo> {
                        new AtomicOperationItemInfo {
                            // Item Ids are enum member names from ToString, so they stay the same
                            // across languages while the Labels are localized.
                            Id = LanguageKey.DefaultVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.DefaultVariable)
                        },
                        new AtomicOperationItemInfo {
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.CustomVariable)
                        }
                    },
                    InputValue = "1",
                    DefaultVariableType = VariableValueType.System
                },
                new AtomicOperationInfo {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.停止条件,
                    Title = LanguageUtil.GetValue(LanguageKey.PauseRepeat),
                    Tip = LanguageUtil.GetValue(LanguageKey.PauseRepeatTip),
                    Items = new BindableCollection<AtomicOperationItemInfo> {
                        new AtomicOperationItemInfo {
                            // This stop-condition entry is the only one here whose
                            // DefaultVariableType is VariableValueType.Software instead of System.
                            Id = LanguageKey.DefaultVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.DefaultVariable)
                        },
                        new AtomicOperationItemInfo {
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.CustomVariable)
                        }
                    },
                    DefaultVariableType = VariableValueType.Software
                },
                new AtomicOperationInfo {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.间隔,
                    Title = LanguageUtil.GetValue(LanguageKey.PausePeriod),
                    Tip = LanguageUtil.GetValue(LanguageKey.PausePeriodTip),
                    Items = new BindableCollection<AtomicOperationItemInfo> {
                        new AtomicOperationItemInfo {
                            // The interval entry shares the same two item Ids as the entries
                            // above, with only its InputValue differing.
                            Id = LanguageKey.DefaultVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.DefaultVariable)
                        },
                        new AtomicOperationItemInfo {
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.CustomVariable)
                        }
                    },
                    InputValue = "0",
                    DefaultVariableType = VariableValueType.System
                },
                new AtomicOperationInfo {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.SleepSecond,
                    Title = LanguageUtil.GetValue(LanguageKey.SleepSecond),
                    Tip = LanguageUtil.GetValue(LanguageKey.SleepSecondTip),
                    Items = new BindableCollection<AtomicOperationItemInfo> {
                        new AtomicOperationItemInfo {
                            // In the sleep-seconds entry, the custom item takes its Id from
                            // LanguageKey.CustomVariable instead of
                            // LanguageKey.NUMBER753_KeyBroad, so code matching on Id must handle
                            // both strings.
                            Id = LanguageKey.DefaultVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.DefaultVariable)
                        },
                        new AtomicOperationItemInfo {
                            Id = LanguageKey.CustomVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.CustomVariable)
                        }
                    },
                    InputValue = "1",
                    DefaultVariableType = VariableValueType.System
                }
            };

            // Output holds one SingleSelect entry that reuses the 循环次数 Type key of the
            // repeat-count entry, so lookups by Type alone find a match in both groups.
            this.output = new BindableCollection<AtomicOperationInfo> {
                new AtomicOperationInfo {
                    // SingleSelect offers only the listed items, with no free text input, unlike
                    // the CanSingleInputSelect entries above.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.循环次数,
                    Title = LanguageUtil.GetValue(LanguageKey.Output),
                    Tip = LanguageUtil.GetValue(LanguageKey.OutputTip),
                    Items = new BindableCollection<AtomicOperationItemInfo> {
                        new AtomicOperationItemInfo {
                            // Its two items are ActionAndCurrentLoop and CustomVariable, each with
                            // the enum name as Id and a localized Label.
                            Id = LanguageKey.ActionAndCurrentLoop.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ActionAndCurrentLoop)
                        },
                        new AtomicOperationItemInfo {
                            Id = LanguageKey.CustomVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.CustomVariable)
                        }
                    },
                    DefaultVariableType = VariableValueType.System
                }
            };

            // Other holds a single SingleInput entry for the default delay time, with no Items,
            // Tip or InputValue set.
            this.other = new BindableCollection<AtomicOperationInfo> {
                new AtomicOperationInfo {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.DefaultDelayTime,
                    Title = LanguageUtil.GetValue(LanguageKey.DefaultDelayTime)
                }
            };
            // Set on the field, so no IsShowDelay notification fires during construction; the view
            // starts with the delay section visible.
            this.isShowDelay = true;
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 界面触发选择改变事件
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item) {
        }

        /// <summary>
        /// 界面触发选择改变事件
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item) {
        }

        /// <summary>
        /// 界面触发选择改变事件
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item) {
        }

        /// <summary>
        /// 界面触发选择改变事件
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item) {
        }

        /// <summary>
        /// 界面触发按钮点击事件
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item) {
        }

        /// <summary>
        /// Empty like the command handlers above, so a UI refresh request leaves this operation's
        /// collections and flags untouched.
        /// </summary>
        public override void UpdateUI() {
        }
        #endregion
    }
}
