/*
 * Defines the editor model for a dictionary action: it describes which input fields the action
 * editor offers, lists their choices, and keeps their visibility in step with the chosen
 * operation. The constructor builds three descriptor collections: conventional inputs, outputs and
 * an invoke-error field. It also marks the delay as visible. Each property setter stores a value
 * only when it differs from the current one and then raises PropertyChanged, so bound views
 * refresh. When the operator single-select changes, SingleSelectChangedCmd walks the conventional
 * fields and shows or hides each one by the selected operation's Id; the other change and button
 * handlers have empty bodies.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 字典操作原子操作
    /// </summary>
    [SuppressMessage("ReSharper", "PossibleUnintentionalReferenceComparison")]
    public class DictionaryOperationAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Field descriptors for the main input area, built in the constructor with eight entries
        /// whose IsShow flags SingleSelectChangedCmd rewrites whenever the operator changes.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;
        /// <summary>
        /// Not assigned in the constructor, so Advanced returns null until a caller sets it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;
        /// <summary>
        /// Two output descriptors built in the constructor; SingleSelectChangedCmd never changes
        /// their visibility, because it only iterates Conventional.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output;
        /// <summary>
        /// Holds the single InvokeError input built in the constructor.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other;

        /// <summary>
        /// Raw delay text. This class stores it without parsing, and DelayIsError is a separate
        /// flag set through its own property.
        /// </summary>
        private string _delay;
        private bool _isDelay;
        /// <summary>
        /// Set true by the constructor, so the delay field starts visible for this action.
        /// </summary>
        private bool _isShowDelay;
        private bool _delayIsError;

        /// <summary>
        /// Identifies the action kind this model edits; the value is the same for every instance.
        /// </summary>
        public override ActionType ActionType => ActionType.DictionaryOperationAction;

        /// <summary>
        /// 名称
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.DictionaryOperationAtomicOperation);

        /// <summary>
        /// 提示
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.DictionaryOperationAtomicOperationTip);

        /// <summary>
        /// 教程url
        /// </summary>
        public override string TutorialUrl => "https://www.guides.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常规参数
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get
            {
                return _conventional;
            }
            set
            {
                // Returns early when the collection already held is assigned again, so
                // re-assigning it raises no PropertyChanged.
                if (Equals(_conventional, value))
                {
                    return;
                }

                // The field is written before the notification, so any handler that reads
                // Conventional during PropertyChanged already gets the new collection; the other
                // setters keep the same order.
                _conventional = value;
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <summary>
        /// 高级参数
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get
            {
                return _advanced;
            }
            set
            {
                if (Equals(_advanced, value))
                {
                    return;
                }

                _advanced = value;
                OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <summary>
        /// 输出参数
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get
            {
                return _output;
            }
            set
            {
                if (Equals(_output, value))
                {
                    return;
                }

                _output = value;
                OnPropertyChanged(nameof(Output));
            }
        }

        /// <summary>
        /// 其他参数
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get
            {
                return _other;
            }
            set
            {
                if (Equals(_other, value))
                {
                    return;
                }

                _other = value;
                OnPropertyChanged(nameof(Other));
            }
        }

        /// <summary>
        /// 延迟
        /// </summary>
        public override string Delay
        {
            get
            {
                return _delay;
            }
            set
            {
                // Ordinal comparison, so text differing in case or whitespace counts as a change.
                // For example, changing "10" to " 10" raises PropertyChanged, while assigning null
                // over null does not.
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                {
                    return;
                }

                _delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        /// <summary>
        /// 是否延迟
        /// </summary>
        public override bool IsDelay
        {
            get
            {
                return _isDelay;
            }
            set
            {
                // Same early-return pattern as the other setters: setting the value already held
                // raises no notification.
                if (_isDelay == value)
                {
                    return;
                }

                _isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        /// <summary>
        /// 是否显示延迟
        /// </summary>
        public override bool IsShowDelay
        {
            get
            {
                return _isShowDelay;
            }
            set
            {
                if (_isShowDelay == value)
                {
                    return;
                }

                _isShowDelay = value;
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        /// <summary>
        /// 延迟是否错误
        /// </summary>
        public override bool DelayIsError
        {
            get
            {
                return _delayIsError;
            }
            set
            {
                if (_delayIsError == value)
                {
                    return;
                }

                _delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        /// <summary>
        /// Fetches every localized title, tip and label once, here, and stores the strings in the
        /// descriptors, so the text reflects the language active when the instance is created.
        /// </summary>
        public DictionaryOperationAtomicOperation()
        {
            // Only the Type of each entry matters to SingleSelectChangedCmd, which matches by Type
            // rather than by position, so reordering entries changes display order but not
            // visibility rules.
            _conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The operator choice whose selection drives SingleSelectChangedCmd.
                    // IsCanUseVariable is false, so this entry is marked as not taking a variable.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Operater,
                    Title = LanguageUtil.GetValue(LanguageKey.Action),
                    Tip = LanguageUtil.GetValue(LanguageKey.DictionaryOperationActionTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Each option's Id is the enum name as a string, and
                            // SingleSelectChangedCmd compares against these Ids. The Label is
                            // display text only: the SetValue option shows the Set text, RemoveKey
                            // shows Delete, ClearDictionary shows Empty and TryGetValue shows
                            // TryToGet. Renaming a label key therefore leaves visibility alone,
                            // but changing an Id alters it.
                            Id = LanguageKey.Add.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Add)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.SetValue.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Set)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.TryAdd.ToString(), 
                            Label = LanguageUtil.GetValue(LanguageKey.TryAdd)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Save.ToString(), 
                            Label = LanguageUtil.GetValue(LanguageKey.Save)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Change.ToString(), 
                            Label = LanguageUtil.GetValue(LanguageKey.Change)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.RemoveKey.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Delete)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.RemoveAt.ToString(), 
                            Label = LanguageUtil.GetValue(LanguageKey.RemoveAt)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Query.ToString(), 
                            Label = LanguageUtil.GetValue(LanguageKey.Query)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.ClearDictionary.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Empty)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.TryGetValue.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.TryToGet)
                        },
                    },
                    IsCanUseVariable = false
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanMultipleInputSelect,
                    Type = LanguageKey.Key,
                    Title = LanguageUtil.GetValue(LanguageKey.Key),
                    Tip = LanguageUtil.GetValue(LanguageKey.DictionaryKeyTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Key and Value offer the same two choices with identical Ids. Key
                            // uses a multiple-input template and a DictionaryKey default variable
                            // type; Value uses a single-input template and sets no default type.
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.String)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(), 
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                    },
                    DefaultVariableType = VariableValueType.DictionaryKey
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Value,
                    Title = LanguageUtil.GetValue(LanguageKey.Value),
                    Tip = LanguageUtil.GetValue(LanguageKey.DictionaryValueTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.String)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                    },
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Result,
                    Title = LanguageUtil.GetValue(LanguageKey.Result),
                    Tip = LanguageUtil.GetValue(LanguageKey.DictionaryResultTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Result and Dictionary use the String Id for their literal choice
                            // rather than the Id used by Key and Value, although all four show the
                            // same String label.
                            Id = LanguageKey.String.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.String)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(), 
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                    },
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.Dictionary,
                    Title = LanguageUtil.GetValue(LanguageKey.Dictionary),
                    Tip = LanguageUtil.GetValue(LanguageKey.DictionaryVariableTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.String.ToString(), 
                            Label = LanguageUtil.GetValue(LanguageKey.String)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(), 
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        },
                    },
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.DictionaryOperationSave,
                    Title = LanguageUtil.GetValue(LanguageKey.DictionaryOperationSave),
                    Tip = LanguageUtil.GetValue(LanguageKey.DictionaryOperationSaveTip)
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.Enable,
                    Title = LanguageUtil.GetValue(LanguageKey.Enable),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.Disable, 
                    Title = LanguageUtil.GetValue(LanguageKey.Disable), 
                    Tip = LanguageUtil.GetValue(LanguageKey.DisableTip)
                },
            };
             
            // Two output selectors, each choosing between SaveToVariables and Variable. The first
            // defaults its variable type to Object; the second sets none.
            _output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect, 
                    Type = LanguageKey.OutputValue,
                    Title = LanguageUtil.GetValue(LanguageKey.Output), 
                    Tip = LanguageUtil.GetValue(LanguageKey.OutputMousePositionTypeTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.SaveToVariables.ToString(), 
                            Label = LanguageUtil.GetValue(LanguageKey.SaveToVariables)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(), 
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }, 
                    DefaultVariableType = VariableValueType.Object
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect, 
                    Type = LanguageKey.DictionaryOutput, 
                    Title = LanguageUtil.GetValue(LanguageKey.DictionaryOutput), 
                    Tip = LanguageUtil.GetValue(LanguageKey.DictionaryTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.SaveToVariables.ToString(), 
                            Label = LanguageUtil.GetValue(LanguageKey.SaveToVariables)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Variable.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Variable)
                        }
                    }
                }
            };

            _other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // Free-text input for the invoke-error setting, and the only entry in Other.
                    TemplateType = AtomicOperationType.SingleInput, 
                    Type = LanguageKey.InvokeError, 
                    Title = LanguageUtil.GetValue(LanguageKey.InvokeError)
                }
            };

            // Writes the field rather than the property, so no PropertyChanged is raised while the
            // object is still being built.
            _isShowDelay = true;
        }

        /// <summary>
        /// Empty body, so a change in a multiple-input select field, such as Key, affects no other
        /// field here.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Empty body, so picking between the literal and Variable choices of Value, Result or
        /// Dictionary changes nothing else.
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Reacts only to the operator field; any other single-select change, such as either output
        /// selector, passes through with no effect. Because it reads item.Item.Id, the changed
        /// entry must carry a selected item.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Trace for Add: Key, Value, Enable and DictionaryOperationSave are shown, while
            // Result and Dictionary are hidden. For ClearDictionary, only Dictionary is shown
            // among the switched entries.
            if (Equals(LanguageKey.Operater, item.Type))
            {
                // Each conventional entry is matched by Type; entries with no case, namely the
                // operator itself and Disable, keep their current IsShow.
                foreach (AtomicOperationInfo info in Conventional)
                {
                    switch (info.Type)
                    {
                        case LanguageKey.Key:

                            // The key is shown for every operation except clearing. For example,
                            // choosing ClearDictionary hides it, while Query or RemoveAt shows it.
                            info.IsShow = !Equals(item.Item.Id, LanguageKey.ClearDictionary.ToString());
                            break;

                        case LanguageKey.Enable:
                        // Enable shares the Value rule: both are shown for Add, SetValue, TryAdd
                        // and Save, and every other operation, for example Query or RemoveKey,
                        // hides them.
                        case LanguageKey.Value:
                            info.IsShow = Equals(item.Item.Id, LanguageKey.Add.ToString()) ||
                                          Equals(item.Item.Id, LanguageKey.SetValue.ToString()) ||
                                          Equals(item.Item.Id, LanguageKey.TryAdd.ToString()) ||
                                          Equals(item.Item.Id, LanguageKey.Save.ToString());

                            break;

                        case LanguageKey.Result:
                            // Shown for SetValue and TryAdd only, so Add hides Result even though
                            // it shows Value.
                            info.IsShow = Equals(item.Item.Id, LanguageKey.SetValue.ToString()) ||
                                          Equals(item.Item.Id, LanguageKey.TryAdd.ToString());
                            break;

                        // Shown for ClearDictionary, SetValue, RemoveKey and TryGetValue; the
                        // remaining six options, including Add, Query and RemoveAt, hide it.
                        case LanguageKey.Dictionary:
                            // The engine takes the dictionary for each of its operations.
                            info.IsShow = Equals(item.Item.Id, LanguageKey.ClearDictionary.ToString()) ||
                                          Equals(item.Item.Id, LanguageKey.SetValue.ToString()) ||
                                          Equals(item.Item.Id, LanguageKey.RemoveKey.ToString()) ||
                                          Equals(item.Item.Id, LanguageKey.TryGetValue.ToString());
                            break;

                        case LanguageKey.DictionaryOperationSave:
                            // Only Add shows this checkbox. For example, switching from Add to
                            // TryAdd hides it while Value stays visible.
                            info.IsShow = Equals(item.Item.Id, LanguageKey.Add.ToString());
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Empty body, so a multiple-select change has no effect on this operation.
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// Empty body, so a button command on this operation does nothing.
        /// </summary>
        [SuppressMessage("ReSharper", "StringLiteralTypo")]
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <summary>
        /// Empty body, so visibility here changes only through SingleSelectChangedCmd reacting to
        /// the operator choice.
        /// </summary>
        public override void UpdateUI()
        {
        }
    }
}
