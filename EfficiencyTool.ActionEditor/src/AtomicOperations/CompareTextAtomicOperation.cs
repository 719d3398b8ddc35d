/*
 * Describes the Compare Text action for the action editor: the action type, its localized name and
 * tip, the tutorial link, and the form the user fills in. The constructor builds three groups of
 * fields: Conventional, with the input text, comparison rule, condition, ignore case and the
 * run-only-if checkbox; Output, which picks where the result is stored; and Other, which holds a
 * free-text description. Every property setter returns early when the new value equals the stored
 * one, and otherwise raises a change notification so bound views refresh. The selection, button
 * and UpdateUI hooks inherited from the base class are overridden with empty bodies, so changing
 * one field does not rebuild or hide the others.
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
    /// 比较文本
    /// </summary>
    public class CompareTextAtomicOperation : AtomicOperationBase
    {
        #region 私有字段

        /// <summary>
        /// Backing field for Conventional; it holds the reference that the constructor assigns and
        /// that later setter calls replace.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;
        private BindableCollection<AtomicOperationInfo> _advanced;
        private BindableCollection<AtomicOperationInfo> _output;
        private BindableCollection<AtomicOperationInfo> _other;
        /// <summary>
        /// Raw delay text as entered. It is kept as a string rather than a number, and its validity
        /// is tracked apart from it in _delayIsError.
        /// </summary>
        private string _delay;
        /// <summary>
        /// Backing flags for IsDelay, IsShowDelay and DelayIsError. They start false and change
        /// only through their property setters.
        /// </summary>
        private bool _isDelay;
        private bool _isShowDelay;
        private bool _delayIsError;

        #endregion

        #region 属性

        /// <summary>
        /// 动作类型
        /// </summary>
        public override ActionType ActionType => ActionType.CompareText;

        /// <summary>
        /// 名称
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.CompareText);

        /// <summary>
        /// 流程模块提示
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.CompareTextTip);

        /// <summary>
        /// 教程地址
        /// </summary>
        public override string TutorialUrl => "https://www.toolvendor.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常规设置
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            set
            {
                // object.Equals on two collections compares references, because Collection<T> does
                // not override Equals. Assigning a new collection with the same items still raises
                // the notification. Adding to or removing from the current collection does not
                // pass through this setter; BindableCollection raises its own collection-changed
                // events for that.
                if (Equals(_conventional, value))
                {
                    return;
                }
                _conventional = value;
                // The name comes from nameof, so renaming the property keeps the notification in
                // step with the binding path.
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// 高级设置
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _advanced;
            set
            {
                // Same reference check as Conventional. If both the old and new values are null,
                // they count as equal and no notification is raised.
                if (Equals(_advanced, value))
                {
                    return;
                }
                _advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <summary>
        /// 输出
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _output;
            set
            {
                // Returning early avoids a redundant PropertyChanged when the same Output
                // collection is assigned again.
                if (Equals(_output, value))
                {
                    return;
                }
                _output = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        /// <summary>
        /// 其它
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _other;
            set
            {
                // Reference equality again: the Other collection is replaced and announced only
                // when a different instance is set.
                if (Equals(_other, value))
                {
                    return;
                }
                _other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        /// <summary>
        /// 延时
        /// </summary>
        public override string Delay
        {
            get => _delay;
            set
            {
                // The comparison is ordinal, so it is case- and culture-sensitive. For example,
                // changing "1S" to "1s" counts as a change and raises the notification, while
                // setting null over null does not.
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                {
                    return;
                }
                _delay = value;
                // Only the text is stored and announced here. Nothing in this setter parses the
                // value or updates DelayIsError.
                OnPropertyChanged(nameof(Delay));
            }
        }

        /// <summary>
        /// 是否延时
        /// </summary>
        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                // Plain bool comparison: only an actual flip from false to true, or the reverse,
                // notifies the view.
                if (_isDelay == value)
                {
                    return;
                }
                _isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        /// <summary>
        /// 是否显示延时
        /// </summary>
        public override bool IsShowDelay
        {
            get => _isShowDelay;
            set
            {
                // Same early return as IsDelay, so setting the current value again does not cause
                // the view to redraw.
                if (_isShowDelay == value)
                {
                    return;
                }
                _isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        /// <summary>
        ///延时是否错误
        /// </summary>
        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                // DelayIsError is a separate flag that this setter only stores and announces. Its
                // value does not depend on the Delay text here.
                if (_delayIsError == value)
                {
                    return;
                }
                _delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        #endregion

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public CompareTextAtomicOperation()
        {
            // Conventional holds five settings in a fixed order: the compared text, comparison
            // rule, condition, ignore case, and the run-only-if checkbox. The entries are matched by their Type
            // key, so code that reads them should look them up by key rather than by position.
            Conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The text that is compared: typed, or a pool variable.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.fisrt_text,
                    Title = LanguageUtil.GetValue(LanguageKey.input_text),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo { Id = LanguageKey.NUMBER753_KeyBroad.ToString(), Label = LanguageUtil.GetValue(LanguageKey.ManualInput) }
                    },
                },
                new AtomicOperationInfo
                {
                    // The rule field is an input combined with a selectable list: "specify text"
                    // is the typed value, or the user picks "regex" or a pool variable.
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.second_text,
                    Title = LanguageUtil.GetValue(LanguageKey.TextComparisonRules),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // This Id matches the manual-input item of the first field, so Ids
                            // only need to be unique within one field. The label differs here:
                            // specify text instead of manual input.
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.SpecifyText)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Regex.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Regex)
                        }
                    },
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.type,
                    Title = LanguageUtil.GetValue(LanguageKey.ComparisonCondition),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The condition field is a plain single select with variables turned
                            // off, so its value is always one of these seven Ids. The engine has no
                            // negated conditions: NotInclude and NotEqual compare as false.
                            Id = LanguageKey.contains.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Include)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.NotInclude.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.NotInclude)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.equal_to.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Equal)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.NotEqual.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.NotEqual)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.include_header.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Start)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.include_suffix.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.End)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.regex.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.IsMatch)
                        }
                    },
                    IsCanUseVariable = false,
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.igonre_case,
                    Title = LanguageUtil.GetValue(LanguageKey.IgnoreCase),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The ignore-case field is also an input with a list. A typed or
                            // variable value can arrive instead of the True or No Id, so consumers
                            // should treat anything other than these Ids as a separate case.
                            Id = LanguageKey.True.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Yes)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.No.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.No)
                        }
                    },
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.If,
                    Title = LanguageUtil.GetValue(LanguageKey.If),
                    Tip = LanguageUtil.GetValue(LanguageKey.OnlyWhenTheCriteriaAreMet),
                },
            };
            // Output has one field. The user chooses a global or a local variable to receive the
            // comparison result.
            Output = new BindableCollection<AtomicOperationInfo> //输出
            {
                new AtomicOperationInfo
                {
                    // SingleSelect means the value must be one of the two listed Ids.
                    // DefaultVariableType BoolValue makes a newly created variable Boolean by
                    // default.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.StoreResultsInVariable,
                    Title = LanguageUtil.GetValue(LanguageKey.StoreResultsInVariable),
                    Tip = LanguageUtil.GetValue(LanguageKey.SameNameVariableDescription),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Ids are enum member names produced by ToString, so renaming a
                            // LanguageKey member changes the stored Id. Labels are looked up in
                            // the current language, so only the displayed text changes when the
                            // language changes.
                            Id = LanguageKey.GlobalVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.GlobalVariable)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.LocalVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.LocalVariable)
                        }
                    },
                    DefaultVariableType = VariableValueType.BoolValue
                }
            };
            //其它设置
            Other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // A single free-text input where the user can describe this step. No items are
                    // given, because the field is typed rather than chosen.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.Description,
                    Title = LanguageUtil.GetValue(LanguageKey.Description)
                }
            };
        }
        #endregion

        #region 通知UI更新

        /// <summary>
        /// 多选更新动态UI
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 单选更新动态UI
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 单选更新动态UI
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 多选更新动态UI
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 按钮更新动态UI
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        #endregion

        #region 主动跟UI交换数据

        /// <summary>
        /// 切换用户界面
        /// </summary>
        public override void UpdateUI()
        {
        }

        #endregion
    }
}
