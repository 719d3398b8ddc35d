/*
 * Builds the action editor's description of the read-file action: the input, output and other
 * fields it shows, plus its delay settings. The constructor creates the field collections once.
 * The property setters replace whole collections or values and raise change notifications only
 * when something actually differs. SingleSelectChangedCmd ties the pieces together: when the read
 * type changes, it finds the Condition, RowIndex and Split fields by their Type key in
 * Conventional and Output and toggles their IsShow flags.
 */
using System;
using System.Collections.Generic;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 读取文件原子操作(只读文文本文件) 
    /// </summary>
    public class ReadFileAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// 常规
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;

        /// <summary>
        /// 高级
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;

        /// <summary>
        /// 输出
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _outputData;

        /// <summary>
        /// 其他
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other;

        /// <summary>
        /// 延迟时间
        /// </summary>
        private string _delay;

        /// <summary>
        /// 是否延迟执行
        /// </summary>
        private bool _isDelay;

        /// <summary>
        /// 是否显示延迟操作
        /// </summary>
        private bool _isShowDelayOperate;

        /// <summary>
        /// 延迟操作有误
        /// </summary>
        private bool _delayIsError;


        /// <inheritdoc />
        public override ActionType ActionType => ActionType.StaticFile;
        
        /// <inheritdoc />
        public override string Name => LanguageUtil.GetValue(LanguageKey.StaticFile);

        /// <inheritdoc />
        public override string Tip => LanguageUtil.GetValue(LanguageKey.StaticFileTip);

        /// <inheritdoc />
        public override string TutorialUrl =>
            "https://help.example/guide/how-to-use-windows-shortcuts.html";

        /// <inheritdoc />
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            set
            {
                // Static object.Equals is true for the same instance or for two nulls, so
                // reassigning the collection already held raises no notification.
                if (Equals(_conventional, value))
                {
                    return;
                }

                _conventional = value;
                // The notification is raised only after the field is updated, so a binding that
                // re-reads Conventional in its handler sees the new collection.
                OnPropertyChanged(nameof(Conventional));
            }
        }

        /// <inheritdoc />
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
                OnPropertyChanged(nameof(Advanced));
            }
        }

        /// <inheritdoc />
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _outputData;
            set
            {
                // Same guard as Conventional: assigning the collection already stored returns
                // early without notifying.
                if (Equals(_outputData, value))
                {
                    return;
                }

                _outputData = value;
                // The notified name is the public property Output, not the backing field
                // _outputData, because bindings refresh by property name.
                OnPropertyChanged(nameof(Output));
            }
        }

        /// <inheritdoc />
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
                OnPropertyChanged(nameof(Other));
            }
        }

        /// <inheritdoc />
        public override string Delay
        {
            get => _delay;
            set
            {
                // Ordinal comparison is case-sensitive, so changing "5s" to "5S" counts as a
                // change and notifies, while assigning "5s" again does not.
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                {
                    return;
                }

                _delay = value;
                OnPropertyChanged(nameof(Delay));
            }
        }

        /// <inheritdoc />
        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                // Assigning the flag's current value returns early, so repeated identical
                // assignments raise nothing.
                if (_isDelay == value)
                {
                    return;
                }

                _isDelay = value;
                OnPropertyChanged(nameof(IsDelay));
            }
        }

        /// <inheritdoc />
        public override bool IsShowDelay
        {
            get => _isShowDelayOperate;
            set
            {
                if (_isShowDelayOperate == value)
                {
                    return;
                }

                _isShowDelayOperate = value;
                // Notifies as IsShowDelay, the property name, even though the field is
                // _isShowDelayOperate.
                OnPropertyChanged(nameof(IsShowDelay));
            }
        }

        /// <inheritdoc />
        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                if (_delayIsError == value)
                {
                    return;
                }

                // Raised only on a real change of the error flag, like the other boolean setters.
                _delayIsError = value;
                OnPropertyChanged(nameof(DelayIsError));
            }
        }

        /// <inheritdoc />
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <inheritdoc />
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <inheritdoc />
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Only the read-type field drives visibility; a selection in any other single-select
            // field, such as Condition or ColumnIndex, falls through with no effect. item.Item is
            // expected to hold the newly selected option, whose Id is compared with enum member
            // names.
            if (item.Type == LanguageKey.ReadType)
            {
                // Entries are found by Type rather than by position, so reordering the
                // constructor's collections does not break this lookup.
                foreach (var operationInfo in Conventional)
                {
                    if (operationInfo.Type == LanguageKey.Condition)
                    {
                        // Condition is visible only for FileFormatRows. For example, switching to
                        // ConditionsNotExist sets IsShow false and hides it again if it was shown.
                        operationInfo.IsShow = item.Item.Id == LanguageKey.FileFormatRows.ToString();
                    }
                }

                // The same choice also reshapes the Output fields; ColumnIndex matches neither
                // branch and keeps its current visibility.
                foreach (var operationInfo in Output)
                {
                    if (operationInfo.Type == LanguageKey.RowIndex)
                    {
                        // RowIndex follows the same rule as Condition, so the two appear and
                        // disappear together.
                        operationInfo.IsShow = item.Item.Id == LanguageKey.FileFormatRows.ToString();
                    }
                    else if (operationInfo.Type == LanguageKey.Split)
                    {
                        // Split follows the opposite option. With ConditionsNotExist selected,
                        // Condition and RowIndex are hidden and Split is shown; with
                        // FileFormatRows it is the reverse. An Id matching neither option hides
                        // all three.
                        operationInfo.IsShow = item.Item.Id == LanguageKey.ConditionsNotExist.ToString();
                    }
                }
            }
        }

        /// <inheritdoc />
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <inheritdoc />
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
        }

        /// <inheritdoc />
        public override void UpdateUI()
        {
        }

        /// <summary>
        /// Fields are assigned directly instead of through the properties, so building the defaults
        /// raises no change notifications. Titles, tips and labels are looked up through
        /// LanguageUtil once here and stored. Name and Tip, by contrast, look up their text on
        /// every read.
        /// </summary>
        public ReadFileAtomicOperation()
        {
            // Conventional holds four inputs in display order: file path, read type, condition and
            // the IgnorePreFix check box, which starts checked.
            _conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // A single input that also offers a selection; ValueTypes lists the variable
                    // kinds that may supply the path.
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.FilePath,
                    ValueTypes = new List<VariableValueType>
                    {
                        VariableValueType.Custom,
                        VariableValueType.Digit,
                        VariableValueType.Word,
                        VariableValueType.Cmd,
                        VariableValueType.WaitKeyCode,
                        VariableValueType.Ocr,
                        VariableValueType.CompareColor
                    },
                    Title = LanguageUtil.GetValue(LanguageKey.FilePath),
                    Tip = LanguageUtil.GetValue(LanguageKey.FilePathTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Option Ids are enum member names. For example,
                            // LanguageKey.TxtFile.ToString() gives "TxtFile", while Label holds
                            // the localized text shown to the user.
                            Id = LanguageKey.TxtFile.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.TxtFile)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom)
                        },
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ReadType,
                    Title = LanguageUtil.GetValue(LanguageKey.ReadType),
                    IsCanUseVariable = false,
                    Items =
                        new BindableCollection<AtomicOperationItemInfo>
                        {
                            new AtomicOperationItemInfo
                            {
                                // These two Ids are the exact strings SingleSelectChangedCmd
                                // compares item.Item.Id against, so both sides are derived from
                                // the same enum members.
                                Id = LanguageKey.FileFormatRows.ToString(),
                                Label = LanguageUtil.GetValue(LanguageKey.FileFormatRows)
                            },
                            new AtomicOperationItemInfo
                            {
                                Id = LanguageKey.ConditionsNotExist.ToString(),
                                Label = LanguageUtil.GetValue(LanguageKey.ConditionsNotExist)
                            }
                        }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Condition,
                    Title = LanguageUtil.GetValue(LanguageKey.Condition),
                    Tip = LanguageUtil.GetValue(LanguageKey.ConditionTip),
                    IsCanUseVariable = false,
                    IsShow = false,
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Condition is created with IsShow false, so these seven comparison
                            // options stay hidden until FileFormatRows is picked as the read type.
                            Id = LanguageKey.StartWith.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.StartWith)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.ContainsEquals.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.ContainsEquals)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Contains.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Contains)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.equal_to.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.equal_to)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.EndWith.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.EndWith)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.NotContains.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.NotContains)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.NotEquals.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.NotEquals)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.IgnorePreFix,
                    Title = LanguageUtil.GetValue(LanguageKey.IgnorePreFix),
                    Tip = LanguageUtil.GetValue(LanguageKey.Help),
                    IsChecked = true
                }
            };

            // Output holds ColumnIndex, RowIndex and Split. RowIndex and Split set no IsShow here,
            // so their visibility starts at AtomicOperationInfo's default until the read type
            // changes.
            _outputData = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // ColumnIndex and Split set DefaultVariableType (Digit and SingleString
                    // respectively); RowIndex leaves it at the type's default.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ColumnIndex,
                    Title = LanguageUtil.GetValue(LanguageKey.ColumnIndex),
                    Tip = LanguageUtil.GetValue(LanguageKey.ColumnIndexTip),
                    DefaultVariableType = VariableValueType.Digit,
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Each output field offers the same two options, All and Custom, with
                            // Ids built from enum names as in the inputs.
                            Id = LanguageKey.All.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.All)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.RowIndex,
                    Title = LanguageUtil.GetValue(LanguageKey.RowIndex),
                    Tip = LanguageUtil.GetValue(LanguageKey.RowIndexTip),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // RowIndex uses the same All and Custom Ids as ColumnIndex, so an Id
                            // alone does not tell which field a selection came from; the field's
                            // Type does.
                            Id = LanguageKey.All.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.All)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Split,
                    Title = LanguageUtil.GetValue(LanguageKey.Split),
                    Tip = LanguageUtil.GetValue(LanguageKey.SplitTip),
                    DefaultVariableType = VariableValueType.SingleString,
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Split repeats the All and Custom options; whether it is shown at all
                            // depends on the read type, as handled in SingleSelectChangedCmd.
                            Id = LanguageKey.All.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.All)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom)
                        }
                    }
                }
            };

            // Other holds a single free-text input for the output variable.
            _other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // A plain single input, with no option list and no Tip, unlike the selection
                    // fields above.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.OutputVariable,
                    Title = LanguageUtil.GetValue(LanguageKey.OutputVariable),
                }
            };

            // Only IsShowDelay is set. Delay stays null, and IsDelay and DelayIsError stay false
            // until something assigns them, so delay settings are offered but off by default.
            _isShowDelayOperate = true;
        }
    }
}
