/*
 * Holds the editor-side settings for a simulated key action: a fixed action type, a localized name
 * and tip, and the groups of option entries the editor shows for it. The constructor puts one
 * pick-or-type entry with two choices in the main group and one free-text entry in the other
 * group. It leaves the advanced and output groups null and turns on display of the delay settings.
 * Every settable property ignores an equal value and otherwise raises a change notification so
 * bound views refresh. The inherited selection, button and UI-refresh hooks have empty bodies
 * here, so choosing an option triggers nothing in this class.
 */
using System;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 模拟按键原子操作
    /// </summary>
    public class SimulateKeysBAtomicOperation : AtomicOperationBase
    {
        #region 字段区域

        /// <summary>
        /// Main option group, filled by the constructor with one entry; replacing it through the
        /// property notifies, but adding to it in place raises only the collection's own change
        /// events.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;//主要操作

        /// <summary>
        /// Advanced option group; the constructor never assigns it, so it stays null until a caller
        /// sets Advanced.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;//高级操作

        /// <summary>
        /// Output option group, set to null by the constructor, so Output reads null unless a
        /// collection is assigned later.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output;//输出操作

        /// <summary>
        /// Other option group, holding one free-text entry after construction.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other;//其他操作

        /// <summary>
        /// Delay as the text the user entered, kept as a string and null at start; it is not parsed
        /// here.
        /// </summary>
        private string delay;//延迟时间
        /// <summary>
        /// Starts false, so the delay is off until something sets IsDelay.
        /// </summary>
        private bool isDelay;//是否启用延迟
        /// <summary>
        /// Set to true in the constructor, so the delay settings are shown from the start.
        /// </summary>
        private bool isShowDelay;//是否显示延迟

        /// <summary>
        /// Error flag for the delay text; this class only stores it and never sets it itself.
        /// </summary>
        private bool delayIsError;//延迟时间是否错误

        #endregion 字段区域

        #region 属性区域

        /// <summary>
        /// 动作类型
        /// </summary>
        public override ActionType ActionType
        {
            get
            {
                // Fixed identifier that ties this editor model to the simulated key action; it has
                // no setter.
                return ActionType.SimulateKeysBAtomicOperation;
            }
        }

        /// <summary>
        /// 动作名称
        /// </summary>
        public override string Name
        {
            get
            {
                // Resolved through LanguageUtil on every read instead of being cached, so each
                // access returns the text the lookup gives at that moment.
                return LanguageUtil.GetValue(LanguageKey.SimulateKeysB);
            }
        }

        /// <summary>
        /// 提示语
        /// </summary>
        public override string Tip
        {
            get
            {
                // Read through the same lookup as Name, once per access.
                return LanguageUtil.GetValue(LanguageKey.SimulateKeysBTip);
            }
        }

        /// <summary>
        /// 教程网址
        /// </summary>
        public override string TutorialUrl
        {
            get
            {
                // Constant guide address; the sleep operation returns the same one.
                return "https://www.guide-site.example/guide/how-to-use-windows-shortcuts.html";
            }
        }

        /// <summary>
        /// 获取或设置主要操作
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get
            {
                return this.conventional;
            }
            set
            {
                // BindableCollection keeps reference equality, so assigning a different collection
                // with the same entries still notifies, while reassigning the same instance, or
                // null over null, returns without an event.
                if (object.Equals(this.conventional, value))
                {
                    return;
                }
                this.conventional = value;
                // Raised after the field is stored, so handlers that read Conventional see the new
                // collection.
                this.OnPropertyChanged(nameof(this.Conventional));
            }
        }

        /// <summary>
        /// 获取或设置高级操作
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get
            {
                return this.advanced;
            }
            set
            {
                if (object.Equals(this.advanced, value))
                {
                    return;
                }
                this.advanced = value;
                this.OnPropertyChanged(nameof(this.Advanced));
            }
        }

        /// <summary>
        /// 获取或设置输出操作
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get
            {
                return this.output;
            }
            set
            {
                // Assigning null while the field is already null, the state the constructor
                // leaves, is a no-op and sends no event.
                if (object.Equals(this.output, value))
                {
                    return;
                }
                this.output = value;
                this.OnPropertyChanged(nameof(this.Output));
            }
        }

        /// <summary>
        /// 获取或设置其他操作
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get
            {
                return this.other;
            }
            set
            {
                if (object.Equals(this.other, value))
                {
                    return;
                }
                this.other = value;
                this.OnPropertyChanged(nameof(this.Other));
            }
        }

        /// <summary>
        /// 获取或设置延迟时间
        /// </summary>
        public override string Delay
        {
            get
            {
                return this.delay;
            }
            set
            {
                // Ordinal comparison matches characters exactly, so a change of letter case or an
                // added space counts as new and notifies; null over null returns early.
                if (string.Equals(this.delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.delay = value;
                this.OnPropertyChanged(nameof(this.Delay));
            }
        }

        /// <summary>
        /// 获取或设置是否启用延迟
        /// </summary>
        public override bool IsDelay
        {
            get
            {
                return this.isDelay;
            }
            set
            {
                // Only a real change raises the event, so setting the current value again sends
                // nothing.
                if (this.isDelay == value)
                {
                    return;
                }
                this.isDelay = value;
                this.OnPropertyChanged(nameof(this.IsDelay));
            }
        }

        /// <summary>
        /// 获取或设置是否显示延迟配置
        /// </summary>
        public override bool IsShowDelay
        {
            get
            {
                return this.isShowDelay;
            }
            set
            {
                if (this.isShowDelay == value)
                {
                    return;
                }
                this.isShowDelay = value;
                this.OnPropertyChanged(nameof(this.IsShowDelay));
            }
        }

        /// <summary>
        /// 获取或设置延迟时间是否错误
        /// </summary>
        public override bool DelayIsError
        {
            get
            {
                return this.delayIsError;
            }
            set
            {
                if (this.delayIsError == value)
                {
                    return;
                }
                this.delayIsError = value;
                this.OnPropertyChanged(nameof(this.DelayIsError));
            }
        }
        #endregion 属性区域

        #region 方法区域

        /// <summary>
        /// 可多选操作 改变选项
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 可单选输入类型操作 改变选项
        /// </summary>
        /// <param name="item"></param>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 可单选类型操作 改变选项
        /// </summary>
        /// <param name="item"></param>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 可多选类型操作 改变选项
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 内嵌的按钮命令
        /// </summary>
        /// <param name="item"></param>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// 根据配置更新UI
        /// </summary>
        public override void UpdateUI()
        {
        }

        #endregion 方法区域

        /// <summary>
        /// 构造函数
        /// </summary>
        public SimulateKeysBAtomicOperation()
        {
            // The main group gets one entry that lets the user pick from a list or type a value,
            // tagged with the Combination key. Its Title and Tip are resolved once here, so they
            // keep the text current at construction.
            this.conventional = new BindableCollection<AtomicOperationInfo> {
                        new AtomicOperationInfo
                        {
                            TemplateType=AtomicOperationType.CanSingleInputSelect,
                            Type=LanguageKey.Combination,
                            Title=LanguageUtil.GetValue(LanguageKey.Combination),
                            Tip=LanguageUtil.GetValue(LanguageKey.SimulateKeysAtomicOperationTip),
                            Items=new BindableCollection<AtomicOperationItemInfo> {
                                new AtomicOperationItemInfo{
                                    // The Id is the enum member's name from ToString while Label
                                    // is its localized text, so the Id stays the same in every
                                    // language. The two Ids are Keyboard05 and Custom.
                                    Id=LanguageKey.Keyboard05.ToString(),
                                    Label=LanguageUtil.GetValue(LanguageKey.Keyboard05),
                                },
                                 new AtomicOperationItemInfo{
                                    Id=LanguageKey.Custom.ToString(),
                                    Label=LanguageUtil.GetValue(LanguageKey.Custom),
                                }
                            },
                        },
            };

            // The other group gets a single free-text entry keyed by imageSpotNameList, with no
            // tip and no choices.
            this.other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo {
                        TemplateType=AtomicOperationType.SingleInput,
                        Type=LanguageKey.imageSpotNameList,
                        Title=LanguageUtil.GetValue(LanguageKey.imageSpotNameList),
                },
            };
            // Output is left null rather than set to an empty collection, so code that reads
            // Output must handle null.
            this.output = null;

            // Written to the field instead of the property, so no change notification fires while
            // the object is still being built.
            this.isShowDelay = true;
        }
    }
}
