/*
 * Declares the settings form that the action editor shows for the GetProcessInfo action type. It
 * reports a fixed ActionType, a localized name and tip, and a tutorial address. The form's rows
 * sit in four bindable groups: Conventional, Advanced, Output and Other. The constructor fills
 * Conventional with the process input and a check box, Output with eight result rows, and Other
 * with one input. The delay properties and the group properties only store values and raise
 * PropertyChanged when a value really changes, so bound views refresh without redundant
 * notifications.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;
using System.Diagnostics;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// Each instance holds its own copies of the groups and delay state, so two actions of this
    /// type in the editor do not share rows or selections.
    /// </summary>
    public class GetProcessInfoAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// Returns a constant, so this type always reports ActionType.GetProcessInfo whatever state
        /// the instance is in.
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.GetProcessInfo; }
        }

        public override string Name
        {
            // Calls LanguageUtil.GetValue on every read instead of caching the text, so a later
            // read picks up whatever that lookup then returns.
            get { return LanguageUtil.GetValue(LanguageKey.GetProcessInfoAtomicOperation); }
        }

        public override string Tip
        {
            // Resolved on each read in the same way as Name, from its own LanguageKey entry.
            get { return LanguageUtil.GetValue(LanguageKey.GetProcessInfoAtomicOperationTip); }
        }

        public override string TutorialUrl
        {
            // Returns a fixed string rather than a localized value, so it is the same for every
            // language.
            get { return "https://docs.example/guide/how-to-use-windows-shortcuts.html"; }
        }



        /// <summary>
        /// Backing store for the basic rows, filled directly by the constructor so that building
        /// the object raises no change notification.
        /// </summary>
        BindableCollection<AtomicOperationInfo> _conventional;

        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get { return _conventional; }
            set
            {
                // Compares through object.Equals, so assigning the instance already held returns
                // early and raises no PropertyChanged.
                if (Equals(_conventional, value))
                {
                    return;
                }
                _conventional = value;
                // The string passed here must match the property name exactly, or views bound to
                // Conventional will not refresh when a new collection is assigned.
                OnPropertyChanged("Conventional");
            }
        }

        /// <summary>
        /// Nothing in this class assigns _advanced, so Advanced returns null until some caller sets
        /// it.
        /// </summary>
        BindableCollection<AtomicOperationInfo> _advanced;

        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get { return _advanced; }
            set
            {
                if (Equals(_advanced, value))
                {
                    return;
                }
                _advanced = value;
                OnPropertyChanged("Advanced");
            }
        }

        /// <summary>
        /// Holds the result rows that the constructor builds, one entry for each piece of process
        /// information the form offers.
        /// </summary>
        BindableCollection<AtomicOperationInfo> _output;

        public override BindableCollection<AtomicOperationInfo> Output
        {
            get { return _output; }
            set
            {
                if (Equals(_output, value))
                {
                    return;
                }
                _output = value;
                OnPropertyChanged("Output");
            }
        }

        /// <summary>
        /// Holds the extra rows that the constructor fills with a single input entry.
        /// </summary>
        BindableCollection<AtomicOperationInfo> _other;

        public override BindableCollection<AtomicOperationInfo> Other
        {
            get { return _other; }
            set
            {
                if (Equals(_other, value))
                {
                    return;
                }
                _other = value;
                OnPropertyChanged("Other");
            }
        }

        /// <summary>
        /// Kept as text rather than a number and starts as null; this class does no parsing or
        /// range check on it.
        /// </summary>
        string _delay;
        public override string Delay
        {
            get { return _delay; }
            set
            {
                // The comparison is ordinal and case-sensitive, so "10" and "010" count as
                // different, and so do null and "", and each of these changes raises a
                // notification.
                if (string.Equals(_delay, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _delay = value;
                OnPropertyChanged("Delay");
            }
        }

        /// <summary>
        /// Starts false, and only a caller setting IsDelay changes it.
        /// </summary>
        bool _isDelay;
        public override bool IsDelay
        {
            get { return _isDelay; }
            set
            {
                // Plain value comparison, so setting the current value again is a no-op and raises
                // no notification.
                if (_isDelay == value)
                {
                    return;
                }

                _isDelay = value;
                OnPropertyChanged("IsDelay");
            }
        }

        /// <summary>
        /// Starts true, so the delay section is shown for this action unless a caller turns it off.
        /// </summary>
        bool _isShowDelay = true;
        /// <summary>
        /// 是否显示延迟阶段的UI
        /// </summary>
        public override bool IsShowDelay
        {
            get { return _isShowDelay; }
            set
            {
                if (_isShowDelay == value)
                {
                    return;
                }

                _isShowDelay = value;
                OnPropertyChanged("IsShowDelay");
            }
        }

        /// <summary>
        /// Nothing in this class sets this flag; it only stores the value it is given and announces
        /// the change, leaving the check to outside code.
        /// </summary>
        bool _delayIsError;
        public override bool DelayIsError
        {
            get { return _delayIsError; }
            set
            {
                if (_delayIsError == value)
                {
                    return;
                }

                _delayIsError = value;
                OnPropertyChanged("DelayIsError");
            }
        }



        /// <summary>
        /// 多选项Item点击了
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
            
        }

        /// <summary>
        /// 多选项Item输入内容改变了
        /// </summary>
        /// <param name="item"></param>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
            
        }

        /// <summary>
        /// 单选项Item点击了
        /// </summary>
        /// <param name="item"></param>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            
        }

        /// <summary>
        /// 多选项Item点击了
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
            
        }

        /// <summary>
        /// 按钮点击
        /// </summary>
        /// <param name="item"></param>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
            
        }



        /// <summary>
        /// UI更新
        /// </summary>
        public override void UpdateUI()
        {

        }



        #region 构造

        /// <summary>
        /// Assigns the backing fields rather than the properties, so no PropertyChanged fires
        /// during construction; titles, tips and labels are resolved once here, unlike Name and
        /// Tip.
        /// </summary>
        public GetProcessInfoAtomicOperation()
        {
            _conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // An input that can also be picked from a list; its Type key ProcessNameOrId
                    // marks the row, and its two choices are the Running and NotAccord entries
                    // below.
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.ProcessNameOrId,
                    Title = LanguageUtil.GetValue(LanguageKey.Process),
                    Tip= LanguageUtil.GetValue(LanguageKey.ProcessTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Each item's Id is the enum member's name from ToString, for example
                            // "Running", so it stays the same across languages while Label holds
                            // the localized text.
                            Id=LanguageKey.Running.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Running)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.NotAccord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.NotAccord)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.Cleant,
                    Title = LanguageUtil.GetValue(LanguageKey.Cleant),
                    Tip= LanguageUtil.GetValue(LanguageKey.ClearTip),
                    IsChecked=true
                },
            };

            // Builds eight result rows: IsExists, WindowTitle, FileName, ProcessPath, Viable,
            // Left, Top and Bottom, each a SingleSelect with the same Accord and NotAccord pair.
            _output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // The IsExists row takes its Title from LanguageKey.IsExist and its Tip from
                    // IsExistTip, and gets DefaultVariableType Bool.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.IsExists,
                    Title = LanguageUtil.GetValue(LanguageKey.IsExist),
                    Tip=LanguageUtil.GetValue(LanguageKey.IsExistTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Because every output row offers the same two Ids, "Accord" and
                            // "NotAccord", code reading a selection has to check the row's Type to
                            // know which result it belongs to.
                            Id=LanguageKey.Accord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Accord)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.NotAccord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.NotAccord)
                        }
                    },
                    DefaultVariableType=VariableValueType.Bool
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.WindowTitle,
                    Title = LanguageUtil.GetValue(LanguageKey.WindowTitle),
                    Tip=LanguageUtil.GetValue(LanguageKey.WindowTitleTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The WindowTitle row uses the same key for Type and Title and gets
                            // DefaultVariableType String.
                            Id=LanguageKey.Accord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Accord)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.NotAccord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.NotAccord)
                        }
                    },
                    DefaultVariableType=VariableValueType.String
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.FileName,
                    Title = LanguageUtil.GetValue(LanguageKey.FileName),
                    Tip=LanguageUtil.GetValue(LanguageKey.FileNameTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The FileName row also gets DefaultVariableType String.
                            Id=LanguageKey.Accord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Accord)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.NotAccord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.NotAccord)
                        }
                    },
                    DefaultVariableType=VariableValueType.String
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.ProcessPath,
                    Title = LanguageUtil.GetValue(LanguageKey.Filepath),
                    Tip=LanguageUtil.GetValue(LanguageKey.FilepathTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The row's Type is ProcessPath while its Title and Tip come from the
                            // Filepath keys; its DefaultVariableType is FilePath, unlike the
                            // String used by the two rows before it.
                            Id=LanguageKey.Accord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Accord)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.NotAccord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.NotAccord)
                        }
                    },
                    DefaultVariableType=VariableValueType.FilePath
                },
                 new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Viable,
                    Title = LanguageUtil.GetValue(LanguageKey.Viable),
                    Tip=LanguageUtil.GetValue(LanguageKey.ViableTip),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The Viable row sets no DefaultVariableType, so it keeps whatever
                            // value AtomicOperationInfo gives that property by default.
                            Id=LanguageKey.Accord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Accord)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.NotAccord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.NotAccord)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Left,
                    Title = LanguageUtil.GetValue(LanguageKey.Left),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Left, Top and Bottom set no Tip; among them, Left gets
                            // DefaultVariableType Number.
                            Id=LanguageKey.Accord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Accord)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.NotAccord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.NotAccord)
                        }
                    },
                    DefaultVariableType=VariableValueType.Number
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Top,
                    Title = LanguageUtil.GetValue(LanguageKey.Top),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Top sets no DefaultVariableType, like the Viable row.
                            Id=LanguageKey.Accord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Accord)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.NotAccord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.NotAccord)
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Bottom,
                    Title = LanguageUtil.GetValue(LanguageKey.Bottom),
                    Items=new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Bottom gets DefaultVariableType Double, not Number as Left does.
                            Id=LanguageKey.Accord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.Accord)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.NotAccord.ToString(),
                            Label=LanguageUtil.GetValue(LanguageKey.NotAccord)
                        }
                    },
                    DefaultVariableType=VariableValueType.Double
                }
            };

            // The Other group holds a single row and no choice list.
            _other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // A free-text SingleInput with no Items and no Tip, keyed and titled by
                    // LanguageKey.ProccessFlat.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.ProccessFlat,
                    Title = LanguageUtil.GetValue(LanguageKey.ProccessFlat)
                }
            };
        }
        #endregion
    }
}
