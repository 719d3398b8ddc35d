/*
 * Describes the recording keyboard/mouse action for the action editor: its action type, localized
 * name and tip, a tutorial link, and four lists of option entries (Conventional, Advanced, Output,
 * Other) plus delay settings for the UI to bind to. The constructor fills the lists once. Each
 * property setter ignores a value equal to the current one and otherwise stores it and raises a
 * change notification under the property's name, so bound views refresh. The selection, button and
 * UpdateUI callbacks have empty bodies, so UI interaction changes only the entry objects
 * themselves and runs no further logic here.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 录制键鼠操作匹配原子操作
    /// </summary>
    public class RecordingKeyboardMouseOperateAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// 默认选项列表
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;

        /// <summary>
        /// 高级选项列表
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;

        /// <summary>
        /// 查询结果
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output;

        /// <summary>
        /// 其他信息
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other;

        /// <summary>
        /// 延迟
        /// </summary>
        private string delay = "20";

        /// <summary>
        /// 是否可以延迟
        /// </summary>
        private bool isDelay = false;

        /// <summary>
        /// 是否显示延迟
        /// </summary>
        private bool isShowDelay = true;

        /// <summary>
        /// 延迟是否报错
        /// </summary>
        private bool delayIsError = false;

        /// <summary>
        /// 动作类型
        /// </summary>
        public override ActionType ActionType => ActionType.RecordingKeyboardMouseOperateRecognize;

        /// <summary>
        /// 名称
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.RecordingKeyboardMouseOperateLog);

        /// <summary>
        /// 简要介绍
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.RecordingKeyboardMouseOperateTip);

        /// <summary>
        /// 教程地址
        /// </summary>
        public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 默认选项列表
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional 
        { 
            get { return this.conventional; }
            set
            {
                // object.Equals is true when both sides are null or the same instance, or when the
                // collection's own Equals says so, so assigning the current list again raises no
                // notification.
                if (object.Equals(this.conventional,value))
                {
                    return;
                }
                this.conventional = value;
                // The string must match the property name exactly; bindings listen by name, so a
                // property renamed without updating this literal would leave views showing stale
                // data.
                this.OnPropertyChanged("Conventional");
            }
        }

        /// <summary>
        /// 高级选项列表
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced 
        { 
            // Returns the list set in the constructor, which is empty, so readers get an empty
            // collection rather than null unless a caller assigns null later.
            get { return this.advanced; }
            set
            {
                if (object.Equals(this.advanced, value))
                {
                    return;
                }
                this.advanced = value;
                this.OnPropertyChanged("Advanced");
            }
        }

        /// <summary>
        /// 查询结果
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output 
        { 
            // The entries returned here describe what to do when the recording does not match, and
            // each entry's selection is held in its own Items.
            get { return this.output; }
            set
            {
                if (object.Equals(this.output, value))
                {
                    return;
                }
                this.output = value;
                this.OnPropertyChanged("Output");
            }
        }

        /// <summary>
        /// 其他信息
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other 
        { 
            get { return this.other; }
            set
            {
                if (object.Equals(this.other, value))
                {
                    return;
                }
                this.other = value;
                this.OnPropertyChanged("Other");
            }
        }

        /// <summary>
        /// 延迟
        /// </summary>
        public override string Delay 
        {
            get { return this.delay; }
            set
            {
                // The comparison is ordinal and exact, so "20" and "020" count as different and
                // both notify even though they may mean the same delay, while null assigned over
                // null is ignored.
                if (string.Equals(this.delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                this.delay = value;
                this.OnPropertyChanged("Delay");
            }
        }

        /// <summary>
        /// 是否可以延迟
        /// </summary>
        public override bool IsDelay
        {
            // Starts false from the field initializer, so delay is not enabled until something
            // sets it.
            get { return this.isDelay; }
            set
            {
                if (this.isDelay == value)
                {
                    return;
                }
                this.isDelay = value;
                this.OnPropertyChanged("IsDelay");
            }
        }

        /// <summary>
        /// 是否显示延迟
        /// </summary>
        public override bool IsShowDelay
        {
            // Starts true from the field initializer, independent of IsDelay, so the delay can be
            // shown while still disabled.
            get { return this.isShowDelay; }
            set
            {
                if (this.isShowDelay == value)
                {
                    return;
                }
                this.isShowDelay = value;
                this.OnPropertyChanged("IsShowDelay");
            }
        }

        /// <summary>
        /// 延迟是否报错
        /// </summary>
        public override bool DelayIsError
        {
            // Starts false and changes only when a caller assigns it, since nothing in this class
            // validates Delay.
            get { return this.delayIsError; }
            set
            {
                if (this.delayIsError == value)
                {
                    return;
                }
                this.delayIsError = value;
                this.OnPropertyChanged("DelayIsError");
            }
        }

        /// <summary>
        /// 多选框,选项选中状态变化时触发
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 单输入框,选项选中状态变化时触发
        /// </summary>
        /// <param name="item"></param>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 单选框,选项选中状态变化时触发
        /// </summary>
        /// <param name="item"></param>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 多选框,选项选中状态变化时触发
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 按钮事件
        /// </summary>
        /// <param name="item"></param>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// 更新UI
        /// </summary>
        public override void UpdateUI()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public RecordingKeyboardMouseOperateAtomicOperation()
        {
            // Conventional holds two check boxes, both checked by default; each is identified by
            // its Type key, while Title and Tip are localized strings read once here, so they keep
            // the language active at construction time.
            BindableCollection<AtomicOperationInfo> atomicOperationInfos = new BindableCollection<AtomicOperationInfo>()
                {
                    new AtomicOperationInfo()
                    {
                        // TemplateType picks which input control the entry is shown as; here both
                        // Conventional entries use the check box template.
                        TemplateType=Models.Windows.AtomicOperationType.CheckBox,
                        Type=LanguageKey.ActionProperties,
                        Title=LanguageUtil.GetValue(LanguageKey.ActionProperties),
                        Tip=LanguageUtil.GetValue(LanguageKey.ActionPropertiesTip),
                        IsChecked=true,
                    },

                    new AtomicOperationInfo()
                    {
                        TemplateType=Models.Windows.AtomicOperationType.CheckBox,
                        Type=LanguageKey.ActionName,
                        Title=LanguageUtil.GetValue(LanguageKey.ActionName),
                        Tip=LanguageUtil.GetValue(LanguageKey.ActionNameTip),
                        IsChecked=true,
                    }
                };

            // Assigning through the property rather than the field goes through the equality check
            // and raises the Conventional change notification.
            this.Conventional = atomicOperationInfos;

            // Advanced is set to an empty collection instead of being left null, so this action
            // offers no advanced options.
            this.Advanced = new BindableCollection<AtomicOperationInfo>();

            // Output has two single-select entries, one for a non-matching action and one for an
            // unrecognized click point, each offering the same two choices.
            this.Output = new BindableCollection<AtomicOperationInfo>()
                {
                    new AtomicOperationInfo()
                    {
                        // Only this first Output entry sets DefaultVariableType to Number; the
                        // second entry leaves it at whatever the model's default is.
                        TemplateType=Models.Windows.AtomicOperationType.SingleSelect,
                        Type=LanguageKey.NonConformityAction,
                        Title=LanguageUtil.GetValue(LanguageKey.NonConformityAction),
                        Tip=LanguageUtil.GetValue(LanguageKey.NonConformityActionTip),
                        Items=new BindableCollection<AtomicOperationItemInfo>
                        {
                            new AtomicOperationItemInfo()
                            {
                                // Id is the enum member's name from ToString, which stays the same
                                // in every language, while Label is the localized text; code that
                                // reads the selection should compare Id, not Label.
                                Id=LanguageKey.NothingDoit.ToString(),
                                Label=LanguageUtil.GetValue(LanguageKey.NothingDoit),
                            },

                            new AtomicOperationItemInfo()
                            {
                                Id=LanguageKey.ActionStop.ToString(),
                                Label=LanguageUtil.GetValue(LanguageKey.ActionStop),
                            },
                        },
                        DefaultVariableType = VariableValueType.Number,
                    },

                    new AtomicOperationInfo()
                    {
                        TemplateType=Models.Windows.AtomicOperationType.SingleSelect,
                        Type=LanguageKey.ClickPointNotRecognized,
                        Title=LanguageUtil.GetValue(LanguageKey.ClickPointNotRecognized),
                        Tip=LanguageUtil.GetValue(LanguageKey.ClickPointNotRecognizedTip),
                        Items=new BindableCollection<AtomicOperationItemInfo>
                        {
                            new AtomicOperationItemInfo()
                            {
                                // These Ids repeat those of the first entry, so an item's Id alone
                                // does not say which entry it belongs to; the parent entry's Type
                                // tells them apart.
                                Id=LanguageKey.NothingDoit.ToString(),
                                Label=LanguageUtil.GetValue(LanguageKey.NothingDoit),
                            },

                            new AtomicOperationItemInfo()
                            {
                                Id=LanguageKey.ActionStop.ToString(),
                                Label=LanguageUtil.GetValue(LanguageKey.ActionStop),
                            },
                        },
                    }
                };

            // Other contains one free-text input for remarks, with no Tip and no preset value.
            this.Other = new BindableCollection<AtomicOperationInfo>()
                {
                    new AtomicOperationInfo()
                    {
                        // SingleInput renders a text box, and the remarks entry sets neither Items
                        // nor IsChecked.
                        TemplateType=Models.Windows.AtomicOperationType.SingleInput,
                        Type=LanguageKey.Remarks,
                        Title=LanguageUtil.GetValue(LanguageKey.Remarks),
                    }
                };

            // isShowDelay is already true from its field initializer, so this setter returns at
            // the equality check and raises no notification; the value stays true either way.
            this.IsShowDelay = true;
        }
    }
}
