/*
 * Describes the clipboard file-list action to the action editor by reporting its action type,
 * localized name and tip, and the groups of option rows the editor binds to. The constructor fills
 * the Conventional, Output and Other groups once and turns on the delay section, while Advanced
 * stays null until something assigns it. Every setter compares first and raises a change
 * notification only when the value really changes, so bindings refresh only when a group, the
 * delay text or a delay flag is replaced. The selection and button hooks and UpdateUI do nothing
 * here, so picking an option in one row never changes another row.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 获取剪切板文件列表
    /// </summary>
    public class GetClipboardFileListAtomicOperation : AtomicOperationBase
    {

        /// <summary>
        /// Backing fields for the four row groups. The setters below replace the whole collection
        /// reference, and edits inside a collection are announced by BindableCollection itself.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;
        /// <summary>
        /// The constructor never assigns this, so it stays null unless a caller sets Advanced.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;
        private BindableCollection<AtomicOperationInfo> output;
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// Delay is kept as raw text and nothing here parses or checks it. DelayIsError is only a
        /// flag that other code must set.
        /// </summary>
        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;

        /// <summary>
        /// A fixed identifier that lets the rest of the program tell this operation apart from the
        /// others in the ActionType enum.
        /// </summary>
        public override ActionType ActionType { get { return ActionType.GetClipboardFileList; } }


        /// <summary>
        /// Name and Tip are looked up on every read, so they follow the current language rather
        /// than the one active when the object was built.
        /// </summary>
        public override string Name { get { return LanguageUtil.GetValue(LanguageKey.GetClipboardFileList); } }


        public override string Tip { get { return LanguageUtil.GetValue(LanguageKey.GetClipboardFileListInfo); } }

        /// <summary>
        /// 教程链接
        /// </summary>
        public override string TutorialUrl { get { return "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html"; } }


        /// <summary>
        /// 常规操作
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return this.conventional; }
            set
            {
                // Equals on two collections compares references unless the type overrides it, so
                // assigning the same instance again raises no notification.
                if (Equals(this.conventional, value))
                    return;
                this.conventional = value;
                this.OnPropertyChanged(nameof(this.Conventional));
            }
        }


        /// <summary>
        /// 高级操作
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get { return this.advanced; }
            set
            {
                if (Equals(this.advanced, value))
                    return;
                this.advanced = value;
                this.OnPropertyChanged(nameof(this.Advanced));
            }
        }


        /// <summary>
        /// 输出项
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get { return this.output; }
            set
            {
                if (Equals(this.output, value))
                    return;
                this.output = value;
                this.OnPropertyChanged(nameof(this.Output));
            }
        }


        /// <summary>
        /// 其他项目
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get { return this.other; }
            set
            {
                if (Equals(this.other, value))
                    return;
                this.other = value;
                this.OnPropertyChanged(nameof(this.Other));
            }
        }


        /// <summary>
        /// 执行后延时
        /// </summary>
        public override string Delay
        {
            get { return this.delay; }
            set
            {
                // string.Equals compares by value, so setting the same delay text again, or null
                // over null, is ignored and raises no event.
                if (string.Equals(this.delay, value))
                    return;
                this.delay = value;
                this.OnPropertyChanged(nameof(this.Delay));
            }
        }

        /// <summary>
        /// 是否延时
        /// </summary>
        public override bool IsDelay
        {
            get { return this.isDelay; }
            set
            {
                // Returning early on an equal value keeps the event from firing when a binding
                // writes back the value it just read.
                if (this.isDelay == value)
                    return;
                this.isDelay = value;
                this.OnPropertyChanged(nameof(this.IsDelay));
            }
        }


        /// <summary>
        /// 是否显示延时内容
        /// </summary>
        public override bool IsShowDelay
        {
            get { return this.isShowDelay; }
            set
            {
                if (this.isShowDelay == value)
                    return;
                this.isShowDelay = value;
                this.OnPropertyChanged(nameof(this.IsShowDelay));
            }
        }

        /// <summary>
        /// 是否显示延时错误信息
        /// </summary>
        public override bool DelayIsError
        {
            get { return this.delayIsError; }
            set
            {
                if (this.delayIsError == value)
                    return;
                this.delayIsError = value;
                this.OnPropertyChanged(nameof(this.DelayIsError));
            }
        }


        /// <summary>
        /// This hook is empty, so no row of this operation reacts to another row's selection and
        /// nothing needs a follow-up step.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// None of the rows built in the constructor uses a button template, so this hook has
        /// nothing to handle.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// Nothing is recomputed on refresh, because the rows set up in the constructor never
        /// depend on each other.
        /// </summary>
        public override void UpdateUI()
        {
        }


        public GetClipboardFileListAtomicOperation()
        {
            // One check-box row keyed ContinueExecute. Its Type keeps the language key, while
            // Title and Tip keep the translated text.
            this.conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.ContinueExecute,
                    Title = LanguageUtil.GetValue(LanguageKey.ContinueExecute),
                    Tip = LanguageUtil.GetValue(LanguageKey.ContinueExecuteInfo)
                }
            };
            // Two output rows, each a Yes/No single select. The first offers to save the result as
            // a Bool variable, and the second offers to save the list of paths as an Array
            // variable.
            this.output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Result,
                    Title = LanguageUtil.GetValue(LanguageKey.YesNo),
                    Tip = LanguageUtil.GetValue(LanguageKey.SaveTheResultToVariableInfo),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Item Ids use nameof, so they stay the key names "Yes" and "No" in
                            // every display language, and only Label is translated.
                            Id = nameof(LanguageKey.Yes),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = nameof(LanguageKey.No),
                            Label = LanguageUtil.GetValue(LanguageKey.No),
                        }
                    },
                    DefaultVariableType = VariableValueType.Bool,
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.File,
                    Title = LanguageUtil.GetValue(LanguageKey.ListOfPaths),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The same Yes/No pair as above, used here for the path-list output.
                            // Unlike the first output row, this one sets no Tip.
                            Id = nameof(LanguageKey.Yes),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = nameof(LanguageKey.No),
                            Label = LanguageUtil.GetValue(LanguageKey.No),
                        }
                    },
                    DefaultVariableType = VariableValueType.Array,
                },
            };

            // A single input row keyed DoNotRepeated, the only entry in the Other group.
            this.other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.DoNotRepeated,
                    Title = LanguageUtil.GetValue(LanguageKey.DoNotRepeated),
                }
            };
            // This writes the field, not the property, so no change notification fires during
            // construction. The delay section starts visible while IsDelay stays false and Delay
            // stays null.
            this.isShowDelay = true;
        }
    }
}
