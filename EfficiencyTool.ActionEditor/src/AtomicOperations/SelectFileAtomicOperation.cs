/*
 * Describes the editor settings for a select-file action. The constructor fills three option
 * groups, Conventional, Output and Other, with entries that carry a template type, selectable
 * items, a localized title and a help tip. The editor binds to these groups. Each property setter
 * notifies only when the stored value really changes. The Action single-select drives
 * SingleSelectChangedCmd, which shows or hides the Timeout and MultipleChoice output entries
 * depending on which dialog kind was picked. Advanced is never assigned here, so it stays null
 * unless set from outside, and the other command handlers do nothing.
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
    /// 选择文件
    /// </summary>
    public class SelectFileAtomicOperation : AtomicOperationBase
    {
        #region fields

        /// <summary>
        /// Backing field for Conventional, the main group of options the constructor fills.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;
        /// <summary>
        /// Backing field for Advanced; nothing in this class assigns it.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;
        /// <summary>
        /// Backing field for Output; SingleSelectChangedCmd scans it to toggle entry visibility.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output;
        private BindableCollection<AtomicOperationInfo> _other;
        /// <summary>
        /// Delay text exactly as entered; no parsing or range check happens in this class.
        /// </summary>
        private string _delay;
        private bool _isDelay;
        /// <summary>
        /// Set to true in the constructor, so the delay controls start visible for this action.
        /// </summary>
        private bool _isShowDelay;
        private bool _delayIsError;

        #endregion

        #region ctor

        /// <summary>
        /// Builds every option group with its default items, so the editor sees a complete form as
        /// soon as the operation is created.
        /// </summary>
        public SelectFileAtomicOperation()
        {
            #region conventional init

            // Entries keep their declaration order, which is presumably the order the editor lists
            // them; Type is the key handlers use to find an entry, not its position.
            Conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // Picks the dialog kind and is the only entry whose change
                    // SingleSelectChangedCmd reacts to. IsCanUseVariable is false, so only the
                    // three fixed choices apply.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Action,
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Each Id is the enum member's name produced by ToString, for example
                            // "FileOpen". SingleSelectChangedCmd compares against these exact
                            // strings, so renaming the enum member changes the stored Id.
                            Id = LanguageKey.FileOpen.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.OpenFile)
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.FileSave.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.SaveFile),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.SelectFolder.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.SelectFolder),
                        },
                    },
                    IsCanUseVariable = false,
                    Title = LanguageUtil.GetValue(LanguageKey.FileBrowserDialogType),
                    Tip = LanguageUtil.GetValue(LanguageKey.HelpFileBrowserDialogType),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.MatchMode,
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Auto and Custom pair with InputValue, which starts as the localized
                            // equal_to text and serves as the editable default next to the
                            // selection.
                            Id = LanguageKey.Auto.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Auto),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom),
                        },
                    },
                    InputValue = LanguageUtil.GetValue(LanguageKey.equal_to),
                    Title = LanguageUtil.GetValue(LanguageKey.MatchMode),
                    Tip = LanguageUtil.GetValue(LanguageKey.HelpSelectFileMatchMode),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.FileFilterType,
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The filter input starts as ".txt" before the user edits it.
                            Id = LanguageKey.Auto.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Auto),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom),
                        },
                    },
                    InputValue = ".txt",
                    Title = LanguageUtil.GetValue(LanguageKey.FileFilterType),
                    Tip = LanguageUtil.GetValue(LanguageKey.HelpSelectFileFilterType),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.SelectFileType,
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // The second item's Id is NUMBER753_KeyBroad while its label shows the
                            // Custom text, so any code matching this entry must compare against
                            // that Id, not Custom.
                            Id = LanguageKey.Auto.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Auto),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom),
                        },
                    },
                    Title = LanguageUtil.GetValue(LanguageKey.DirectoryType),
                    Tip = LanguageUtil.GetValue(LanguageKey.HelpSelectFileDirectoryType),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.PathType,
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Same Auto/Custom pair as above, with no InputValue given, so the
                            // input starts empty or at the model's default.
                            Id = LanguageKey.Auto.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Auto),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom),
                        },
                    },
                    Title = LanguageUtil.GetValue(LanguageKey.PathType),
                    Tip = LanguageUtil.GetValue(LanguageKey.SelectPathType),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CanSingleInputSelect,
                    Type = LanguageKey.WhenSelectFileInvalid,
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Same Auto/Custom pair for the invalid-selection case, again without
                            // a preset input.
                            Id = LanguageKey.Auto.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Auto),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom),
                        },
                    },
                    Title = LanguageUtil.GetValue(LanguageKey.WhenSelectFileInvalid),
                    Tip = LanguageUtil.GetValue(LanguageKey.HelpWhenSelectFileInvalid),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.CheckBox,
                    Type = LanguageKey.Success,
                    Title = LanguageUtil.GetValue(LanguageKey.Success),
                    Tip = LanguageUtil.GetValue(LanguageKey.HelpSelectFileSuccess),
                    IsChecked = true,
                }
            };

            #endregion

            #region output init

            // Output entries receive the action's results. Their IsShow flags are later changed by
            // SingleSelectChangedCmd, except for the SelectFile entry, which no case touches.
            Output = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // Declares the variable that holds the chosen path, typed as Text through
                    // DefaultVariableType.
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.SelectFile,
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Default and Custom Ids are likewise enum names, e.g. "Default" and
                            // "Custom".
                            Id = LanguageKey.Default.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Default),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom),
                        },
                    },
                    DefaultVariableType = VariableValueType.Text,
                    Title = LanguageUtil.GetValue(LanguageKey.Variable),
                    Tip = LanguageUtil.GetValue(LanguageKey.Tip6),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.MultipleChoice,
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Visible only for the FileOpen and SelectFolder dialog kinds once the
                            // Action selection has changed.
                            Id = LanguageKey.Default.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Default),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom),
                        },
                    },
                    Title = LanguageUtil.GetValue(LanguageKey.MultipleChoice),
                    Tip = LanguageUtil.GetValue(LanguageKey.HelpFileBrowserDialogMultipleChoice),
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleSelect,
                    Type = LanguageKey.Timeout,
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            // Visible only for FileSave. It is typed Numeric, so a bound variable
                            // is expected to hold a number.
                            Id = LanguageKey.Default.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Default),
                        },
                        new AtomicOperationItemInfo
                        {
                            Id = LanguageKey.Custom.ToString(),
                            Label = LanguageUtil.GetValue(LanguageKey.Custom),
                        },
                    },
                    DefaultVariableType = VariableValueType.Numeric,
                    Title = LanguageUtil.GetValue(LanguageKey.Timeout),
                    Tip = LanguageUtil.GetValue(LanguageKey.HelpFileBrowserDialogTimeout),
                },
            };

            #endregion

            #region other init

            // A single free-text entry whose Type is UseAssignFile.
            Other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    // SingleInput takes no Items list, so only the title and the typed value
                    // matter.
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.UseAssignFile,
                    Title = LanguageUtil.GetValue(LanguageKey.UseAssignFile),
                },
            };

            #endregion

            // Assigned through the property so a change notification is raised if the value
            // differs from the field's default false.
            IsShowDelay = true;
        }

        #endregion

        /// <summary>
        /// 操作类型
        /// </summary>
        public override ActionType ActionType => ActionType.SelectFile;
        /// <summary>
        /// 操作名称
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.SelectFile);
        /// <summary>
        /// 操作提示
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.SelectFileTip);
        /// <summary>
        /// 说明链接
        /// </summary>
        public override string TutorialUrl => "https://docs.vendor.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常用
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            // Returns the collection instance itself, so callers editing its items change this
            // operation's configuration directly.
            get => _conventional;
            set
            {
                // Static object.Equals falls back to reference equality for this collection type.
                // Reassigning the same instance is skipped, but a new collection with identical
                // contents still notifies.
                if (Equals(_conventional, value)) return;

                _conventional = value;
                // Lets bound views pick up the swapped collection; changes inside an unchanged
                // collection are reported by the collection, not here.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 高级
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _advanced;
            set
            {
                // Guards against redundant notifications; assigning null over null also returns
                // early.
                if (Equals(_advanced, value)) return;

                _advanced = value;
                OnPropertyChanged();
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
                // Same reference check as the other groups. Replacing Output after construction
                // discards the IsShow flags set by SingleSelectChangedCmd until the next Action
                // change.
                if (Equals(_output, value)) return;

                _output = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 其他
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _other;
            set
            {
                // Unchanged instance means no notification.
                if (Equals(_other, value)) return;

                _other = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 延迟
        /// </summary>
        public override string Delay
        {
            get => _delay;
            set
            {
                // Ordinal comparison is case- and whitespace-sensitive, so "5" and " 5" count as
                // different and notify. Two nulls compare equal and return early.
                if (string.Equals(_delay, value, StringComparison.Ordinal)) return;

                _delay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否延迟
        /// </summary>
        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                // Plain bool comparison; notification happens only on an actual flip.
                if (_isDelay == value) return;

                _isDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否显示延迟控件
        /// </summary>
        public override bool IsShowDelay
        {
            get => _isShowDelay;
            set
            {
                // Prevents repeat notifications when the constructor or callers assign the same
                // visibility.
                if (_isShowDelay == value) return;

                _isShowDelay = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 延迟是否错误
        /// </summary>
        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                // Same change-only notification rule for the error flag, which is set from outside
                // this class.
                if (_delayIsError == value) return;

                _delayIsError = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 多选选择区域
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 单选+输入选择区域
        /// </summary>
        /// <param name="item"></param>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 单选区域
        /// </summary>
        /// <param name="item"></param>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Only the Action entry affects the form; single-select changes on any other entry,
            // such as the Output selections, fall through with no effect.
            if (LanguageKey.Action == item.Type)
            {
                // Walks every Output entry and matches by Type, so entry order in Output does not
                // matter and entries without a matching case keep their visibility.
                foreach (var current in Output)
                {
                    switch (current.Type)
                    {
                        // item.Item must hold the chosen entry, since its Id is read here without
                        // a null check.
                        case LanguageKey.Timeout:
                            // Example: choosing Save File gives Id "FileSave", so Timeout becomes
                            // visible while MultipleChoice is hidden by the next case.
                            current.IsShow = item.Item.Id == LanguageKey.FileSave.ToString();
                            break;
                        case LanguageKey.MultipleChoice:
                            // Open File ("FileOpen") or Select Folder ("SelectFolder") shows
                            // MultipleChoice. Together with the Timeout rule, exactly one of the
                            // two is visible for each of the three Action choices.
                            current.IsShow = item.Item.Id == LanguageKey.FileOpen.ToString() ||
                                             item.Item.Id == LanguageKey.SelectFolder.ToString();
                            // The SelectFile output entry has no case here, so it stays visible
                            // whatever dialog kind is chosen.
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 选中状态改变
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
        /// 重新加载
        /// </summary>
        public override void UpdateUI()
        {
        }
    }
}
