/*
 * Holds the editor settings for an action that runs C# code. The constructor builds three bindable
 * lists: Conventional (the code source, file, code text, method name, parameters and three
 * checkboxes), Output (where results go) and Other (the output variable name). Each collection,
 * delay value and flag raises a change notification when it is set to a new value. Only
 * SingleSelectChangedCmd does any work: when the code-type choice changes, it walks the
 * Conventional and Output lists and toggles the IsShow flag of the Foreach checkbox and the
 * output-folder select. Advanced is not filled here, so it stays null until something assigns it.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    public class RunCSharpCodeAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Name and Tip are expression-bodied, so LanguageUtil is queried on every read and the
        /// text follows the current language rather than being cached when the object is built.
        /// </summary>
        public override ActionType ActionType => ActionType.RunCSharpCode;
        public override string Name => LanguageUtil.GetValue(LanguageKey.RunCSharpCode);
        public override string Tip => LanguageUtil.GetValue(LanguageKey.ActionRunCSharpCodeTip);
        public override string TutorialUrl => "https://www.toolguide.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// Filled by the constructor, so the getter returns a ready list before any setter call.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;

        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            set
            {
                // Assigning the same instance again returns here, so a repeated assignment raises
                // no change notification.
                if (Equals(_conventional, value))
                {
                    return;
                }

                _conventional = value;
                // The notification is raised only after the field holds the new list, so a
                // listener that reads the property during the notification sees the new
                // collection.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The constructor never assigns this field, so the getter returns null until a caller sets
        /// a collection.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;

        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _advanced;
            set
            {
                if (Equals(_advanced, value))
                {
                    return;
                }

                _advanced = value;
                OnPropertyChanged();
            }
        }

        private BindableCollection<AtomicOperationInfo> _output;

        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _output;
            set
            {
                if (Equals(_output, value))
                {
                    return;
                }

                _output = value;
                OnPropertyChanged();
            }
        }

        private BindableCollection<AtomicOperationInfo> _other;

        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _other;
            set
            {
                if (Equals(_other, value))
                {
                    return;
                }

                _other = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The delay is kept as text as entered, with no parsing in this class; string.Equals
        /// treats two nulls as equal, so setting null on a null field raises nothing.
        /// </summary>
        private string _delay;

        public override string Delay
        {
            get => _delay;
            set
            {
                if (string.Equals(_delay, value))
                {
                    return;
                }

                _delay = value;
                OnPropertyChanged();
            }
        }

        private bool _isDelay;

        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                if (_isDelay == value)
                {
                    return;
                }

                _isDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts true, so the delay setting is shown by default; the constructor assigns true
        /// again without effect.
        /// </summary>
        private bool _isShowDelay = true;

        public override bool IsShowDelay
        {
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
        /// Only stored and announced here; nothing in this class sets it, so its value comes from
        /// callers.
        /// </summary>
        private bool _delayIsError;

        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                if (_delayIsError == value)
                {
                    return;
                }

                _delayIsError = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Left empty because these input and multi-select changes need no reaction from this
        /// operation.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Reacts only when the changed select is the code type; other single selects, such as the
        /// output select, pass straight through. The chosen entry's Id is compared with the Network
        /// key name. For example, choosing CurrentDirectory gives Id "CurrentDirectory", which does
        /// not match, so both IsShow flags become false. Choosing Network sets them to true.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            if (LanguageKey.CodeType.Equals(item.Type))
            {
                // Only the Foreach entry is touched; every other Conventional entry keeps its
                // IsShow value.
                foreach (var conventionItem in Conventional)
                {
                    switch (conventionItem.Type)
                    {
                        // Foreach and the output folder appear only for the Network source; the
                        // code, method name and parameters, which the engine runs, are shown for
                        // both sources.
                        case LanguageKey.Foreach:
                            conventionItem.IsShow = item.Item.Id == LanguageKey.Network.ToString();
                            break;
                    }
                }

                // Applies the same Network test to the Output list, where only the output-folder
                // entry changes.
                foreach (var outPutItem in Output)
                {
                    switch (outPutItem.Type)
                    {
                        case LanguageKey.OutPutDirectory:
                            outPutItem.IsShow = item.Item.Id == LanguageKey.Network.ToString();
                            break;
                    }
                }
            }
        }

        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// None of the built templates is a button, so there is nothing to handle here.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// Visibility changes happen only through SingleSelectChangedCmd, so this refresh hook has
        /// nothing to recompute.
        /// </summary>
        public override void UpdateUI()
        {
        }

        /// <summary>
        /// Builds every option list up front. Of the checkboxes, Foreach and IsAwait start checked
        /// and RunningHidden starts unchecked.
        /// </summary>
        public RunCSharpCodeAtomicOperation()
        {
            _conventional = new BindableCollection<AtomicOperationInfo>()
            {
                new()
                {
                    // The code-type select offers two sources, the current directory and the
                    // network. Its Type must stay LanguageKey.CodeType, because that is the value
                    // SingleSelectChangedCmd matches on.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.CodeType,
                    Title = LanguageUtil.GetValue(LanguageKey.CodeType),
                    Tip = LanguageUtil.GetValue(LanguageKey.CodeTypeTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // Ids are enum names produced by ToString, so the string comparison
                            // against LanguageKey.Network.ToString() in SingleSelectChangedCmd
                            // matches the Network entry exactly.
                            Id = LanguageKey.CurrentDirectory.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.CurrentDirectory)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Network.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Network)
                        }
                    },
                    IsCanUseVariable = false,
                },
                new()
                {
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.File,
                    Title = LanguageUtil.GetValue(LanguageKey.File),
                    Tip = LanguageUtil.GetValue(LanguageKey.VariableScriptCodeTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // File, code text and method name each offer a Variable or Manual
                            // choice, letting the value come from a variable or be typed in (for
                            // code and method name under the keyboard-input id).
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Manual.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        }
                    },
                },
                new()
                {
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.CodeCode,
                    Title = LanguageUtil.GetValue(LanguageKey.CodeCode),
                    Tip = LanguageUtil.GetValue(LanguageKey.VariableSelectCodeType),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        }
                    },
                },
                new()
                {
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.MethodName,
                    Title = LanguageUtil.GetValue(LanguageKey.MethodName),
                    Tip = LanguageUtil.GetValue(LanguageKey.MethodNameTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        }
                    },
                },
                new()
                {
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.Parameter,
                    Title = LanguageUtil.GetValue(LanguageKey.Parameter),
                    Tip = LanguageUtil.GetValue(LanguageKey.VariableSelectContentType),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo() //单变量选择
                        {
                            // The parameter value has three sources. The direct-entry choice
                            // reuses the NUMBER753_KeyBroad id that the code and method-name
                            // manual entries also use, but it carries the Direct label instead of
                            // Manual.
                            Id = LanguageKey.SelectVariable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.SelectVariable)
                        },
                        new AtomicOperationItemInfo() //连续变量选择
                        {
                            Id = LanguageKey.ContinuousVariableSelection.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ContinuousVariableSelection)
                        },
                        new AtomicOperationItemInfo() //直接输入
                        {
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Direct)
                        }
                    },
                    IsCanUseVariable = false
                },
                new()
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.Foreach,
                    Title = LanguageUtil.GetValue(LanguageKey.Foreach),
                    Tip = LanguageUtil.GetValue(LanguageKey.IsForeachOutputTip),
                    IsChecked = true
                },
                new()
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.RunningHidden,
                    Title = LanguageUtil.GetValue(LanguageKey.RunningHidden),
                    Tip = LanguageUtil.GetValue(LanguageKey.HiddenRunningCodeTip),
                },
                new()
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.IsAwait,
                    Title = LanguageUtil.GetValue(LanguageKey.IsAwait),
                    Tip = LanguageUtil.GetValue(LanguageKey.IsAwaitTip),
                    IsChecked = true
                },
            };
            // Output holds two selects, and the second one's visibility is driven by the code-type
            // choice.
            _output = new BindableCollection<AtomicOperationInfo>()
            {
                new()
                {
                    // Selects whether the run's result is written anywhere (None or Manual).
                    // DefaultVariableType sets String as the default type for the result variable.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.OutPut,
                    Title = LanguageUtil.GetValue(LanguageKey.OutPut),
                    Tip = LanguageUtil.GetValue(LanguageKey.RunCodeOutPutTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Manual.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        }
                    },
                    DefaultVariableType = VariableValueType.String
                },
                new()
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.OutPutDirectory,
                    Title = LanguageUtil.GetValue(LanguageKey.OutPutDirectory),
                    Tip = LanguageUtil.GetValue(LanguageKey.OutPutDirectoryTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>()
                    {
                        new AtomicOperationItemInfo()
                        {
                            // Uses the same None or Manual choice as the output select but sets no
                            // default variable type. Its IsShow flag is switched by the Network
                            // test in SingleSelectChangedCmd.
                            Id = LanguageKey.None.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.None)
                        },
                        new AtomicOperationItemInfo()
                        {
                            Id = LanguageKey.Manual.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Manual)
                        }
                    }
                },
            };
            // Other holds a single free-text input for the name of the output variable.
            _other = new BindableCollection<AtomicOperationInfo>()
            {
                new ()
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.OutPutVariableName,
                    Title = LanguageUtil.GetValue(LanguageKey.OutPutVariableName)
                }
            };
            // The field already starts true, so this assignment hits the early return in the
            // setter and raises no notification.
            IsShowDelay = true;
        }
    }
}
