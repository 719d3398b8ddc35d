/*
 * Describes the "download file" action for the action editor as four groups of option entries:
 * common inputs, advanced, output and other. Each entry is an AtomicOperationInfo whose
 * TemplateType selects its input template and whose Items list the choices for it. The collection
 * properties and the delay properties raise a change notification only when a new value actually
 * differs. Every selection-change, button and UI-update hook is overridden with an empty body, so
 * editing these entries triggers no extra logic in this class.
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
    /// Each instance builds its own option collections in field initializers, so editors never
    /// share entry objects between instances.
    /// </summary>
    public class DownloadFileAtomicOperation : AtomicOperationBase
    {
        #region 操作项类型
        /// <summary>
        /// Fixed action kind reported to the base class for this operation.
        /// </summary>
        public override ActionType ActionType => ActionType.DownloadFile;
        #endregion

        #region 操作项名称
        /// <summary>
        /// Because this property is expression-bodied, the localized text is looked up on every
        /// read. Option titles in the collections below are instead read once, when the instance is
        /// constructed.
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.DownloadFile1);
        #endregion

        #region 提示
        /// <summary>
        /// Like Name, this text is looked up again on each read, so it follows the current
        /// language.
        /// </summary>
        public override string Tip => LanguageUtil.GetValue(LanguageKey.DownloadFileTip);
        #endregion

        #region 教程地址
        /// <summary>
        /// A fixed string that is not passed through LanguageUtil, so it stays the same in every
        /// language.
        /// </summary>
        public override string TutorialUrl => "https://www.guides.example/guide/how-to-use-windows-shortcuts.html";
        #endregion

        #region 常用选项
        // 常用选项
        private BindableCollection<AtomicOperationInfo> _conventional = new BindableCollection<AtomicOperationInfo>()
        {
            new AtomicOperationInfo()
            {
                TemplateType=AtomicOperationType.CanSingleInputSelect,
                Type=LanguageKey.URL,
                Title=LanguageUtil.GetValue(LanguageKey.URL),
                Tip=LanguageUtil.GetValue(LanguageKey.URLTip),
                Items=new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        // Item ids are enum names produced by ToString(), for example
                        // "TheURLReturnedFromTheBrowser". Code that matches a choice must compare
                        // against this Id, not against the localized Label.
                        Id=LanguageKey.TheURLReturnedFromTheBrowser.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.TheURLReturnedFromTheBrowser)
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id=LanguageKey.ManualInput.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.ManualInput)
                    }
                },
                InputValue="https://"
            },

            new AtomicOperationInfo()
            {
                TemplateType=AtomicOperationType.CanSingleInputSelect,
                Type=LanguageKey.Source,
                Title=LanguageUtil.GetValue(LanguageKey.DownloadURL),
                Tip=LanguageUtil.GetValue(LanguageKey.DownloadURLTip),
                Items=new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        // For this entry and several below, the second choice's Id comes from
                        // LanguageKey.NUMBER753_KeyBroad while its Label shows the ManualInput
                        // text. Two entries that look the same on screen can therefore carry
                        // different ids.
                        Id=LanguageKey.TheURLReturnedFromTheBrowser.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.TheURLReturnedFromTheBrowser)
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id=LanguageKey.NUMBER753_KeyBroad.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.ManualInput)
                    }
                }
            },

            new AtomicOperationInfo()
            {
                TemplateType=AtomicOperationType.CanSingleInputSelect,
                Type=LanguageKey.Path,
                Title=LanguageUtil.GetValue(LanguageKey.SavePath),
                Tip=LanguageUtil.GetValue(LanguageKey.DownloadFileSavePathTip),
                Items=new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        // The save-path entry offers the same two choices. Unlike the URL and
                        // Timeout entries, it sets no InputValue.
                        Id=LanguageKey.TheURLReturnedFromTheBrowser.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.TheURLReturnedFromTheBrowser)
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id=LanguageKey.NUMBER753_KeyBroad.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.ManualInput)
                    }
                }
            },

            new AtomicOperationInfo()
            {
                TemplateType=AtomicOperationType.CanSingleInputSelect,
                Type=LanguageKey.FileName,
                Title=LanguageUtil.GetValue(LanguageKey.FileName),
                Items=new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        // The file-name entry is the only one in this collection without a Tip
                        // assignment.
                        Id=LanguageKey.TheURLReturnedFromTheBrowser.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.TheURLReturnedFromTheBrowser)
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id=LanguageKey.NUMBER753_KeyBroad.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.ManualInput)
                    }
                }
            },

            new AtomicOperationInfo()
            {
                TemplateType=AtomicOperationType.CanSingleInputSelect,
                Type=LanguageKey.AddExtension,
                Title=LanguageUtil.GetValue(LanguageKey.AddExtension),
                Tip=LanguageUtil.GetValue(LanguageKey.AddExtensionTip),
                Items=new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        // Like the URL entry, the extension entry uses LanguageKey.ManualInput
                        // itself as the second choice's Id.
                        Id=LanguageKey.TheURLReturnedFromTheBrowser.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.TheURLReturnedFromTheBrowser)
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id=LanguageKey.ManualInput.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.ManualInput)
                    }
                }
            },

            new AtomicOperationInfo()
            {
                TemplateType=AtomicOperationType.CanSingleInputSelect,
                Type=LanguageKey.Cookie,
                Title=LanguageUtil.GetValue(LanguageKey.Cookie),
                Tip=LanguageUtil.GetValue(LanguageKey.DownloadFileCookieTip),
                Items=new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        // The cookie entry follows the same two-choice pattern with the
                        // NUMBER753_KeyBroad id.
                        Id=LanguageKey.TheURLReturnedFromTheBrowser.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.TheURLReturnedFromTheBrowser)
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id=LanguageKey.NUMBER753_KeyBroad.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.ManualInput)
                    }
                },
            },

            new AtomicOperationInfo()
            {
                TemplateType=AtomicOperationType.CanSingleInputSelect,
                Type=LanguageKey.Timeout,
                Title=LanguageUtil.GetValue(LanguageKey.Timeout),
                Tip=LanguageUtil.GetValue(LanguageKey.DownloadFileTimeoutTip),
                Items=new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        // The timeout entry holds its default as the text "10" and marks the value
                        // type as Number. Any consumer has to convert the string itself. The three
                        // CheckBox entries that follow have no Items; only the last of them starts
                        // with IsChecked=true.
                        Id=LanguageKey.TheURLReturnedFromTheBrowser.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.TheURLReturnedFromTheBrowser)
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id=LanguageKey.NUMBER753_KeyBroad.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.ManualInput)
                    }
                },
                InputValue="10",
                DefaultVariableType=Common.Enums.VariableValueType.Number,
            },

            new AtomicOperationInfo()
            {
                TemplateType=AtomicOperationType.CheckBox,
                Type=LanguageKey.DownloadOnlyInBackground,
                Title=LanguageUtil.GetValue(LanguageKey.DownloadOnlyInBackground),
                Tip=LanguageUtil.GetValue(LanguageKey.DownloadFileDownloadOnlyInBackgroundTip)
            },

            new AtomicOperationInfo()
            {
                TemplateType=AtomicOperationType.CheckBox,
                Type=LanguageKey.DownloadOnlyInUnoccupied,
                Title=LanguageUtil.GetValue(LanguageKey.DownloadOnlyInUnoccupied),
                Tip=LanguageUtil.GetValue(LanguageKey.DownloadFileDownloadOnlyInUnoccupiedTip)
            },

            new AtomicOperationInfo()
            {
                TemplateType=AtomicOperationType.CheckBox,
                Type=LanguageKey.NextRun,
                Title=LanguageUtil.GetValue(LanguageKey.NextRun),
                Tip=LanguageUtil.GetValue(LanguageKey.DownloadFileNextRunTip),
                IsChecked=true
            }
        };
        #endregion

        #region 高级选项
        // 高级选项
        private BindableCollection<AtomicOperationInfo> _advanced;
        #endregion

        #region 输出
        /// <summary>
        /// The output group holds two plain SingleSelect entries. They are lists to choose from
        /// rather than free-text inputs.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output = new BindableCollection<AtomicOperationInfo>()
        {
            new AtomicOperationInfo()
            {
                // Only the browser entry sets DefaultVariableType, here to String.
                TemplateType=AtomicOperationType.SingleSelect,
                Type=LanguageKey.Browser,
                Title=LanguageUtil.GetValue(LanguageKey.Browser),
                Tip=LanguageUtil.GetValue(LanguageKey.BrowserTip),
                Items=new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        // Both output entries offer the same Automatic and ManualInput ids, which
                        // come straight from the enum names.
                        Id=LanguageKey.Automatic.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.Automatic)
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id=LanguageKey.ManualInput.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.ManualInput)
                    }
                },
                DefaultVariableType=Common.Enums.VariableValueType.String
            },

            new AtomicOperationInfo()
            {
                TemplateType=AtomicOperationType.SingleSelect,
                Type=LanguageKey.Downloader,
                Title=LanguageUtil.GetValue(LanguageKey.Downloader),
                Tip=LanguageUtil.GetValue(LanguageKey.DownloaderTip),
                Items=new BindableCollection<AtomicOperationItemInfo>()
                {
                    new AtomicOperationItemInfo()
                    {
                        // The downloader entry leaves DefaultVariableType at whatever
                        // AtomicOperationInfo defaults to.
                        Id=LanguageKey.Automatic.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.Automatic)
                    },
                    new AtomicOperationItemInfo()
                    {
                        Id=LanguageKey.ManualInput.ToString(),
                        Label=LanguageUtil.GetValue(LanguageKey.ManualInput)
                    }
                },
            },

        };
        #endregion

        #region 其他
        /// <summary>
        /// The other group contains a single entry.
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other = new BindableCollection<AtomicOperationInfo>()
        {
            new AtomicOperationInfo()
            {
                // It is a SingleInput entry, so it has no Items to choose from.
                TemplateType=AtomicOperationType.SingleInput,
                Type=LanguageKey.DownloadFile2,
                Title=LanguageUtil.GetValue(LanguageKey.DownloadFile2)
            }
        };
        #endregion

        #region 常用选项
        /// <summary>
        /// All four collection properties share one pattern: the getter returns the backing field,
        /// and the setter replaces it and notifies listeners.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            // The collection instance itself is returned, so changes made through it change this
            // object's state directly.
            get => _conventional;
            set
            {
                // If the same instance is assigned again, the setter returns before notifying, so
                // listeners see no extra change events.
                if (Equals(_conventional, value))
                    return;

                // The field must be stored before the notification so that listeners reading
                // Conventional get the new collection.
                _conventional = value;

                // nameof keeps the notified name in step with the property if it is renamed.
                OnPropertyChanged(nameof(Conventional));
            }
        }
        #endregion

        #region 高级选项
        /// <summary>
        /// _advanced has no initializer, so this getter returns null until some caller assigns a
        /// collection.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _advanced;
            set
            {
                if (Equals(_advanced, value))
                    return;

                _advanced = value;

                OnPropertyChanged(nameof(Advanced));
            }
        }
        #endregion

        #region 输出
        /// <summary>
        /// This property follows the same replace-and-notify pattern, backed by the output entries
        /// built above.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _output;
            set
            {
                if (Equals(_output, value))
                    return;

                _output = value;

                OnPropertyChanged(nameof(Output));
            }
        }
        #endregion

        #region 其他
        /// <summary>
        /// This property follows the same pattern for the single "other" entry.
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _other;
            set
            {
                if (Equals(_other, value))
                    return;

                _other = value;

                OnPropertyChanged(nameof(Other));
            }
        }
        #endregion

        #region 延迟
        // 延迟
        private string _delay;
        /// <summary>
        /// Delay is kept as text rather than a number.
        /// </summary>
        public override string Delay
        {
            get => _delay;
            set
            {
                // The comparison is ordinal and case-sensitive, so "5s" and "5S" count as
                // different. Two nulls count as equal, so no event is raised for them.
                if (string.Equals(_delay, value, StringComparison.Ordinal))
                    return;

                _delay = value;

                OnPropertyChanged(nameof(Delay));
            }
        }
        #endregion

        #region 是否启用延迟
        // 是否启用延迟
        private bool _isDelay;
        /// <summary>
        /// IsDelay, IsShowDelay and DelayIsError are plain flags. Each notifies only when its value
        /// flips.
        /// </summary>
        public override bool IsDelay
        {
            get => _isDelay;
            set
            {
                if (_isDelay == value)
                    return;

                _isDelay = value;

                OnPropertyChanged(nameof(IsDelay));
            }
        }
        #endregion

        #region 是否显示延迟
        /// <summary>
        /// Starts as true, so the delay field is shown until something sets this to false.
        /// </summary>
        private bool _isShowDelay = true;
        // 是否显示延迟
        public override bool IsShowDelay
        {
            get => _isShowDelay;
            set
            {
                if (_isShowDelay == value)
                    return;

                _isShowDelay = value;

                OnPropertyChanged(nameof(IsShowDelay));
            }
        }
        #endregion

        #region 延迟是否错误
        // 延迟是否错误
        private bool _delayIsError;
        /// <summary>
        /// Only holds the flag; nothing in this class sets it.
        /// </summary>
        public override bool DelayIsError
        {
            get => _delayIsError;
            set
            {
                if (_delayIsError == value)
                    return;

                _delayIsError = value;

                OnPropertyChanged(nameof(DelayIsError));
            }
        }
        #endregion

        #region 多选项输入框选项变更后命令
        /// <summary>
        /// The body is empty, so changing a choice in a multi-option input leaves every collection
        /// here unchanged.
        /// </summary>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {

        }
        #endregion

        #region 单选项输入框选项变更后命令
        /// <summary>
        /// The body is empty. Choosing "from the browser" or "manual input" on any common entry
        /// changes nothing else in this class.
        /// </summary>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        #endregion

        #region 单选项选择选项变更后命令
        /// <summary>
        /// The body is empty. Picking Automatic or manual on the output entries has no side effects
        /// here.
        /// </summary>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }
        #endregion

        #region 多选项选择选项变更后命令
        /// <summary>
        /// The body is empty. No entry in this class uses a multi-select template.
        /// </summary>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        { 
        }
        #endregion

        #region 操作项中按钮点击后命令
        /// <summary>
        /// The body is empty. No entry in this class defines a button.
        /// </summary>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {

        }
        #endregion

        #region 更新UI
        /// <summary>
        /// The body is empty. Refreshing the UI for this action rebuilds none of the option
        /// collections.
        /// </summary>
        public override void UpdateUI()
        {
        }
        #endregion
    }
}
