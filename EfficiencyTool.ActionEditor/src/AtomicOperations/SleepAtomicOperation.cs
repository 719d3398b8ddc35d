/*
 * Holds the editor-side settings for a sleep action: a fixed action type, a localized name and
 * tip, and the option groups the editor binds to. The constructor gives the main group one
 * pick-or-type entry for the sleep time, with two choices, a preset input of "100" and a numeric
 * default variable type. The other group gets one free-text entry, the output group is set to
 * null, the advanced group is never assigned, and display of the delay settings is turned on.
 * Setters skip equal values and otherwise notify, and the inherited selection, button and
 * UI-refresh hooks have empty bodies.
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
    /// 睡眠操作
    /// </summary>
    public class SleepAtomicOperation : AtomicOperationBase
    {
        #region 字段区域

        /// <summary>
        /// Main option group, holding the single sleep-time entry after construction.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;//主要操作

        /// <summary>
        /// Advanced option group; nothing here assigns it, so it reads null until set through
        /// Advanced.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;//高级操作

        /// <summary>
        /// Output option group, explicitly null after construction.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output;//输出操作

        /// <summary>
        /// Other option group with one free-text entry.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other;//其他操作

        /// <summary>
        /// Delay text as entered, null until set; this class does not parse or check it.
        /// </summary>
        private string delay;//延迟时间
        private bool isDelay;//是否启用延迟
        /// <summary>
        /// The constructor sets this to true, so the delay settings are shown by default.
        /// </summary>
        private bool isShowDelay;//是否显示延迟

        /// <summary>
        /// Error flag the editor can set for the delay text; this class only stores it and raises
        /// the event.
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
                // Fixed action type for the sleep operation; there is no setter.
                return ActionType.Sleep;
            }
        }

        /// <summary>
        /// 动作名称
        /// </summary>
        public override string Name
        {
            get
            {
                // Looked up through LanguageUtil on each read, not cached.
                return LanguageUtil.GetValue(LanguageKey.Sleep);
            }
        }

        /// <summary>
        /// 提示语
        /// </summary>
        public override string Tip
        {
            get
            {
                // Same per-read lookup as Name, using the sleep tip key.
                return LanguageUtil.GetValue(LanguageKey.SleepTip);
            }
        }

        /// <summary>
        /// 教程网址
        /// </summary>
        public override string TutorialUrl
        {
            get
            {
                // Constant guide address, the same one the simulated key operation returns.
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
                // Reference comparison: a new collection with identical entries still notifies,
                // while the same instance, or null over null, returns without an event.
                if (object.Equals(this.conventional, value))
                {
                    return;
                }
                this.conventional = value;
                // The field is written before the notification, so listeners that read the
                // property get the new collection.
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
                // Setting null again over the null left by the constructor returns early and sends
                // nothing.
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
                // Exact ordinal match, so "100" and "100 " are different values and the second
                // assignment notifies.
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
                // Only a changed value raises IsDelay; repeating the current value is ignored.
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
                // Same guard as the other flags: no event unless the value actually changes.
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
        public SleepAtomicOperation()
        {
            // The main group gets one pick-or-type entry keyed by Delay, with the title from
            // SleepTime and the tip from SleepValueTip, both resolved once at construction.
            this.conventional = new BindableCollection<AtomicOperationInfo> {
                        new AtomicOperationInfo
                        {
                            TemplateType=AtomicOperationType.CanSingleInputSelect,
                            Type=LanguageKey.Delay,
                            Title=LanguageUtil.GetValue(LanguageKey.SleepTime),
                            Tip=LanguageUtil.GetValue(LanguageKey.SleepValueTip),
                            Items=new BindableCollection<AtomicOperationItemInfo> {
                                new AtomicOperationItemInfo{
                                    // Item Ids come from the enum member's name through ToString,
                                    // so they do not change with the display language.
                                    Id=LanguageKey.Keyboard05.ToString(),
                                    Label=LanguageUtil.GetValue(LanguageKey.Keyboard05),
                                },
                                new AtomicOperationItemInfo{
                                    Id=LanguageKey.NUMBER753_KeyBroad.ToString(),
                                    Label=LanguageUtil.GetValue(LanguageKey.Custom),
                                }
                            },
                            InputValue="100",
                            DefaultVariableType=VariableValueType.Number,
                        },
            };

            // The other group gets one free-text entry keyed by imageSpotNameList, with no tip and
            // no choices.
            this.other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo {
                        TemplateType=AtomicOperationType.SingleInput,
                        Type=LanguageKey.imageSpotNameList,
                        Title=LanguageUtil.GetValue(LanguageKey.imageSpotNameList),
                },
            };
            // Output is null rather than an empty collection, so readers of Output must allow for
            // null.
            this.output = null;

            // Assigned to the field directly, so no change notification fires during construction.
            this.isShowDelay = true;
        }
    }
}
