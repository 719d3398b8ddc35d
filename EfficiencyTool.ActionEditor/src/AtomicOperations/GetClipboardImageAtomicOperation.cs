/*
 * Describes the clipboard-image action to the action editor, with the same shape as the other
 * clipboard operations: a fixed action type, a localized name and tip, and the bindable row
 * groups. The constructor builds the Conventional, Output and Other groups, and Advanced is left
 * null. The setters notify only on real changes, and the command hooks and UpdateUI are empty, so
 * rows never drive one another. Unlike the file-list operation, the constructor leaves isShowDelay
 * at false, so the delay section starts hidden unless IsShowDelay is set later.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 获取剪切板图片
    /// </summary>
    public class GetClipboardImageAtomicOperation : AtomicOperationBase
    {

        private BindableCollection<AtomicOperationInfo> conventional;
        /// <summary>
        /// Never assigned here, so Advanced reads null until a caller replaces it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;
        private BindableCollection<AtomicOperationInfo> output;
        private BindableCollection<AtomicOperationInfo> other;
        /// <summary>
        /// Raw delay text with no parsing in this class. Whether it counts as an error is up to
        /// whoever sets DelayIsError.
        /// </summary>
        private string delay;
        private bool isDelay;
        private bool isShowDelay;
        private bool delayIsError;

        /// <summary>
        /// The enum value that ties this editor object to the clipboard-image action.
        /// </summary>
        public override ActionType ActionType { get { return ActionType.GetClipboardImage; } }


        public override string Name { get { return LanguageUtil.GetValue(LanguageKey.GetClipboardImage); } }


        /// <summary>
        /// Looked up on each read through LanguageUtil, so a language switch shows up the next time
        /// the value is bound.
        /// </summary>
        public override string Tip { get { return LanguageUtil.GetValue(LanguageKey.GetClipboardImageTip); } }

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
                // A reference comparison unless the collection type overrides Equals, so
                // re-assigning the same collection is a no-op with no event.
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
                // Value comparison of strings: an identical delay text causes no notification, and
                // neither does null assigned over null.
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
                // Only a real flip of the flag raises PropertyChanged, which avoids loops when a
                // two-way binding writes the same value back.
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
        /// Empty on purpose in effect: changing a selection in one row leaves every other row as it
        /// is.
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
        /// None of the row templates built below is a button, so there is nothing to respond to
        /// here.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// There is no derived UI state to recompute, because the row groups are fixed after
        /// construction.
        /// </summary>
        public override void UpdateUI()
        {
        }


        public GetClipboardImageAtomicOperation()
        {
            // One check-box row keyed ContinueExecute, with translated Title and Tip and the raw
            // key kept in Type.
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
            // Two Yes/No output rows. The first saves the result as a Bool variable. The second,
            // keyed Image and titled with the File text, saves the clipboard image as a File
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
                            // The Id is the enum member's name through nameof, so it stays stable
                            // across languages while Label shows the translation.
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
                    Type = LanguageKey.Image,
                    Title = LanguageUtil.GetValue(LanguageKey.File),
                    Tip = LanguageUtil.GetValue(LanguageKey.FileInfo),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The same Yes/No items for the image output. Unlike the file-list
                            // operation, this row also carries a Tip from FileInfo.
                            Id = nameof(LanguageKey.Yes),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = nameof(LanguageKey.No),
                            Label = LanguageUtil.GetValue(LanguageKey.No),
                        }
                    },
                    DefaultVariableType = VariableValueType.File,
                },
            };

            // A single input row keyed DoNotRepeated makes up the Other group. No further field is
            // set after it, so isShowDelay keeps its default of false.
            this.other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.DoNotRepeated,
                    Title = LanguageUtil.GetValue(LanguageKey.DoNotRepeated),
                }
            };
        }
    }
}
