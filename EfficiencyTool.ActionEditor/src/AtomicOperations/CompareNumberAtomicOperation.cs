/*
 * Describes the settings form for a number-comparison action as bindable data. The constructor
 * builds the Conventional group with four rows: an operator selector, a choice of what happens
 * when the condition is met, a left operand selector and a right operand input. It also builds an
 * Output group that picks a true or false result and an empty Other group, then enables the delay
 * checkbox. Every property setter stores its value and raises a change notification only when the
 * value really differs, so bound views refresh once per real change. The selection and button
 * command overrides have empty bodies, so choices made in the form reach this object only through
 * the bound collections.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 比较数字
    /// </summary>
    public class CompareNumberAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// 常用
        /// </summary>
        private BindableCollection<AtomicOperationInfo> conventional;

        /// <summary>
        /// 高级
        /// </summary>
        private BindableCollection<AtomicOperationInfo> advanced;

        /// <summary>
        /// 输出
        /// </summary>
        private BindableCollection<AtomicOperationInfo> output;

        /// <summary>
        /// 其他
        /// </summary>
        private BindableCollection<AtomicOperationInfo> other;

        /// <summary>
        /// 延时
        /// </summary>
        private string delay;

        /// <summary>
        /// 是否显示 延时
        /// </summary>
        private bool isDelay;

        /// <summary>
        /// 是否显示延时选择框
        /// </summary>
        private bool isShowDelay = true;

        /// <summary>
        /// 延时输入框
        /// </summary>
        private bool delayIsError;

        /// <summary>
        /// 动作类型
        /// </summary>
        public override ActionType ActionType => ActionType.CompareNumber;

        /// <summary>
        /// 名称
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.CompareNumber);

        /// <summary>
        /// 提示
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.TipCompareNumber);

        /// <summary>
        /// 教程
        /// </summary>
        public override string TutorialUrl => "https://www.toolsite.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常用
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            // Returns the four-row group that the constructor assigns; the rows themselves can
            // still change through the collection without this getter being involved.
            get => this.conventional;
            // Replacing the whole collection is what raises a notification here; adding or
            // removing rows inside the same instance is reported by the collection itself, not by
            // this property.
            set
            {
                // BindableCollection does not redefine equality, so this compares references:
                // assigning the same instance is ignored even if its contents changed, and
                // assigning null while the field is already null counts as equal.
                if (object.Equals(this.conventional, value))
                {
                    // Leaving early skips the notification, so listeners are not told about a
                    // change that did not happen.
                    return;
                }
                this.conventional = value;
                // The field is stored before notifying, so a handler that reads Conventional
                // during the notification already sees the new collection.
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 高级
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            // The constructor never assigns this group, so it returns null until some caller sets
            // it; code that binds or iterates it must allow for null.
            get => this.advanced;
            set
            {
                // Same reference check as the other groups: a new collection with identical rows
                // still counts as a change and raises a notification.
                if (object.Equals(this.advanced, value))
                {
                    return;
                }
                this.advanced = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 输出
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            // Holds the single comparison-result selector built in the constructor.
            get => this.output;
            set
            {
                // Only a different collection instance passes this check; editing the selected
                // item inside the existing rows does not come through here.
                if (object.Equals(this.output, value))
                {
                    return;
                }
                this.output = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 其他
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            // The constructor sets this to an empty collection rather than null, so consumers can
            // iterate it without a null check.
            get => this.other;
            set
            {
                if (object.Equals(this.other, value))
                {
                    return;
                }
                this.other = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 延时
        /// </summary>
        public override string Delay
        {
            // The delay is kept as raw text, so it may hold anything typed, including an empty
            // string or non-numeric input; DelayIsError is the separate flag for marking it
            // invalid.
            get => this.delay;
            set
            {
                // string.Equals compares ordinally and case-sensitively, so "10" and "10 " count
                // as different and notify, while null against null is treated as equal and stays
                // silent.
                if (string.Equals(this.delay, value))
                {
                    return;
                }
                this.delay = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否显示 延时
        /// </summary>
        public override bool IsDelay
        {
            // Starts false because the field has no initializer, so the delay is off for a new
            // instance until it is set.
            get => this.isDelay;
            set
            {
                // Plain boolean comparison: setting false while the value is already false returns
                // here with no notification, and only a real flip reaches the assignment below.
                if (this.isDelay == value)
                {
                    return;
                }

                this.isDelay = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否显示延时选择框
        /// </summary>
        public override bool IsShowDelay
        {
            // The field initializer makes this true before the constructor runs, so the delay
            // checkbox is visible from the start.
            get => this.isShowDelay;
            set
            {
                // Because the field already starts true, any assignment of true, including the one
                // at the end of the constructor, stops here and raises nothing.
                if (this.isShowDelay == value)
                {
                    return;
                }

                this.isShowDelay = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 延时输入框
        /// </summary>
        public override bool DelayIsError
        {
            // Nothing in this class sets the flag, so it stays false unless assigned from outside;
            // the form would read it to mark the delay input as invalid.
            get => this.delayIsError;
            set
            {
                // The early return keeps repeated checks that reach the same result from firing
                // the notification again.
                if (this.delayIsError == value)
                {
                    return;
                }

                this.delayIsError = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// 下拉框命令，只有一个输入框的
        /// </summary>
        /// <param name="item">操作信息</param>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 下拉框命令，多个输入框的
        /// </summary>
        /// <param name="item">操作信息</param>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 下拉框命令
        /// </summary>
        /// <param name="item">操作信息</param>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 下拉框选择，多个输入框的
        /// </summary>
        /// <param name="item">操作信息</param>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 进行操作
        /// </summary>
        /// <param name="item">信息</param>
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
        /// 初始化 <see cref="CompareNumberAtomicOperation"/> 类的新实例
        /// </summary>
        public CompareNumberAtomicOperation()
        {

            //常用设置信息
            this.Conventional = new BindableCollection<AtomicOperationInfo>
                                    {
                                        //选择器 运算符
                                        new AtomicOperationInfo
                                            {
                                                // CanSingleInputSelect pairs a pick list with free
                                                // input; each choice uses the enum key's ToString as
                                                // its Id, which does not depend on language, and the
                                                // localized text as its Label, which changes with
                                                // language.
                                                TemplateType = AtomicOperationType.CanSingleInputSelect,
                                                Type = LanguageKey.type,
                                                Title = LanguageUtil.GetValue(LanguageKey.Operator),
                                                Tip = LanguageUtil.GetValue(LanguageKey.Symbol),

                                                //绑定数据
                                                Items = new BindableCollection<AtomicOperationItemInfo>
                                                            {
                                                                    new AtomicOperationItemInfo {Id = LanguageKey.equal_to.ToString(),Label = LanguageUtil.GetValue(LanguageKey.EqualTo) },
                                                                    new AtomicOperationItemInfo {Id = LanguageKey.NotEqualTo.ToString(),Label = LanguageUtil.GetValue(LanguageKey.NotEqualTo) }
                                                            },

                                                DefaultVariableType = VariableValueType.String
                                        },

                                        //选择器 满足条件时
                                        new AtomicOperationInfo
                                        {
                                            TemplateType = AtomicOperationType.SingleSelect,
                                            Type = LanguageKey.ConditionsMet,
                                            Title = LanguageUtil.GetValue(LanguageKey.ConditionsMet),
                                            Tip = LanguageUtil.GetValue(LanguageKey.DefineEvent),

                                            Items =new BindableCollection<AtomicOperationItemInfo>
                                                        {
                                                                new AtomicOperationItemInfo{ Id=LanguageKey.StopActionList.ToString(),Label=LanguageUtil.GetValue(LanguageKey.StopActionList) },
                                                                new AtomicOperationItemInfo { Id = LanguageKey.SkipActionGroup.ToString(), Label = LanguageUtil.GetValue(LanguageKey.SkipActionGroup) },
                                                                new AtomicOperationItemInfo { Id = LanguageKey.TriggerSelectedEvents.ToString(), Label = LanguageUtil.GetValue(LanguageKey.TriggerSelectedEvents) },
                                                                new AtomicOperationItemInfo { Id = LanguageKey.DoNothing.ToString(), Label = LanguageUtil.GetValue(LanguageKey.DoNothing) },
                                                                new AtomicOperationItemInfo { Id = LanguageKey.Continue.ToString(), Label = LanguageUtil.GetValue(LanguageKey.Continue) }
                                                        },

                                            IsCanUseVariable = false

                                        },

                                        //选择框 左操作数
                                        new AtomicOperationInfo
                                            {
                                                TemplateType = AtomicOperationType.CanSingleInputSelect,
                                                Type = LanguageKey.variable,
                                                Title = LanguageUtil.GetValue(LanguageKey.LeftOperand),
                                                Tip = LanguageUtil.GetValue(LanguageKey.EnterContent),

                                                //绑定数据
                                                Items = new BindableCollection<AtomicOperationItemInfo>
                                                            {
                                                                    new AtomicOperationItemInfo { Id = LanguageKey.EqualTo.ToString(), Label = LanguageUtil.GetValue(LanguageKey.EqualTo) },
                                                                    new AtomicOperationItemInfo { Id = LanguageKey.NotEqualTo.ToString(),Label = LanguageUtil.GetValue(LanguageKey.NotEqualTo)}
                                                            },

                                                DefaultVariableType = VariableValueType.String
                                        },
                                        // The right operand is an input of the comparison, so it is saved with
                                        // the other inputs.
                    new AtomicOperationInfo
                        {
                            TemplateType=AtomicOperationType.SingleInput,
                            Type = LanguageKey.val,
                            Title = LanguageUtil.GetValue(LanguageKey.RightOperand),
                        }

                                    };

            //输出 信息
            this.Output = new BindableCollection<AtomicOperationInfo>
                {
                    //选择器 输出
                    new AtomicOperationInfo
                        {
                            // The result selector offers True and False choices keyed by enum
                            // names, and its Boolean default variable type marks the result as a
                            // truth value rather than the String type the operand rows use.
                            TemplateType = AtomicOperationType.SingleSelect,
                            Type = LanguageKey.comparison_result,
                            Title = LanguageUtil.GetValue(LanguageKey.Output),
                            Tip = LanguageUtil.GetValue(LanguageKey.ValueGreaterWhenMetSelectedEvent),

                            //绑定数据
                            Items = new BindableCollection<AtomicOperationItemInfo>
                                {
                                        new AtomicOperationItemInfo { Id = LanguageKey.True.ToString(), Label = LanguageUtil.GetValue(LanguageKey.True) },
                                        new AtomicOperationItemInfo { Id = LanguageKey.False.ToString(), Label = LanguageUtil.GetValue(LanguageKey.False)}
                                },
                            DefaultVariableType = VariableValueType.Boolean
                        }
                };

            //其他设置的
            this.Other = new BindableCollection<AtomicOperationInfo>();

            // The field already holds true, so the setter sees equal values and returns at once;
            // the checkbox is visible, but no change notification is raised during construction.
            this.IsShowDelay = true;
        }
    }
}
