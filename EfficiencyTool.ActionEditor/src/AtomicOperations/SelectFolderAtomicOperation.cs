/*
 * Describes a "select file or folder" step for the action editor as bindable data. The constructor
 * fills the general, output and other parameter groups with AtomicOperationInfo entries; the
 * editor renders each entry by its TemplateType and identifies it by its LanguageKey Type. Every
 * property setter ignores equal values and otherwise raises a change notification, so bound views
 * refresh only on real changes. The selection hooks, ButtonCmd and UpdateUI have empty bodies, so
 * user edits stay in the entries without this class reacting to them.
 */
using System;
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Stylet;

namespace EfficiencyTool.ActionEditor.AtomicOperations;

/// <summary>
///     文件、文件夹选择
/// </summary>
public class SelectFolderAtomicOperation : AtomicOperationBase {
    /// <summary>
    /// Backing fields for the four parameter groups. The constructor sets all of them except
    /// _advanced, so Advanced reads null until something assigns it.
    /// </summary>
    private BindableCollection<AtomicOperationInfo> _conventional;
    private BindableCollection<AtomicOperationInfo> _advanced;
    private BindableCollection<AtomicOperationInfo> _output;
    private BindableCollection<AtomicOperationInfo> _other;

    /// <summary>
    /// The delay is kept as raw text and compared ordinally, so changing "5" to "05" counts as a
    /// change and raises a notification.
    /// </summary>
    private string _delay;

    /// <summary>
    /// The defaults leave the delay switched off but its control visible, with no delay error
    /// flagged.
    /// </summary>
    private bool _isDelay = false;

    private bool _isShowDelay = true;

    private bool _delayIsError = false;

    /// <summary>
    /// ActionType ties this class to SelectFolderAction. Name and Tip call LanguageUtil on every
    /// read, so they follow whatever language is current at that moment.
    /// </summary>
    public override ActionType ActionType => ActionType.SelectFolderAction;

    public override string Name => LanguageUtil.GetValue(LanguageKey.SelectFileOrFolder);

    public override string Tip => LanguageUtil.GetValue(LanguageKey.SelectFolderTip);

    public override string TutorialUrl => "https://www.tutorials.example/guide/how-to-use-windows-shortcuts.html";

    /// <summary>
    ///     常规参数
    /// </summary>
    public override BindableCollection<AtomicOperationInfo> Conventional {
        get => _conventional;
        set {
            // BindableCollection does not override Equals, so this compares references. Assigning
            // the same instance is ignored, but a new collection with identical items still
            // notifies.
            if (Equals(_conventional, value)) return;
            _conventional = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///     高阶参数
    /// </summary>
    public override BindableCollection<AtomicOperationInfo> Advanced {
        get => _advanced;
        set {
            if (Equals(_advanced, value)) return;
            _advanced = value;
            OnPropertyChanged();
        }
    }

    public override BindableCollection<AtomicOperationInfo> Output {
        get => _output;
        set {
            if (Equals(_output, value)) return;
            _output = value;
            OnPropertyChanged();
        }
    }

    public override BindableCollection<AtomicOperationInfo> Other {
        get => _other;
        set {
            if (Equals(_other, value)) return;
            _other = value;
            OnPropertyChanged();
        }
    }

    public override string Delay {
        get => _delay;
        set {
            // string.Equals accepts nulls, so assigning null over null returns early without a
            // notification.
            if (string.Equals(_delay, value, StringComparison.Ordinal)) return;
            _delay = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///     是否启用操作前延迟
    /// </summary>
    public override bool IsDelay {
        get => _isDelay;
        set {
            if (_isDelay == value) return;
            _isDelay = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///     是否显示操作前延迟
    /// </summary>
    public override bool IsShowDelay {
        get => _isShowDelay;
        set {
            if (_isShowDelay == value) return;
            _isShowDelay = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    ///     操作前延迟是否正确
    /// </summary>
    public override bool DelayIsError {
        get => _delayIsError;
        set {
            if (_delayIsError == value) return;
            _delayIsError = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// This hook and the other selection, button and UpdateUI overrides have no body, so choosing
    /// an item or pressing a button changes no other entry in these groups.
    /// </summary>
    public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item) {
    }

    /// <summary>
    ///     单一输入选择 改变
    /// </summary>
    public override void SingleInputSelectChangedCmd(AtomicOperationInfo item) {
    }

    /// <summary>
    ///     单选选择 变动
    /// </summary>
    public override void SingleSelectChangedCmd(AtomicOperationInfo item) {
    }

    public override void MultipleSelectChangedCmd(AtomicOperationInfo item) {
    }

    public override void ButtonCmd(AtomicOperationItemInfo item) {
    }

    public override void UpdateUI() {
    }

    /// <summary>
    ///     选择文件夹、文件
    /// </summary>
    public SelectFolderAtomicOperation() {
        // Order of the general group: a start-folder entry, then a file entry, then two checkboxes
        // (stay on top, focus after completion), both checked by default.
        Conventional = new BindableCollection<AtomicOperationInfo> {
            new() {
                // CanSingleInputSelect pairs a text input with a small choice list. Only this
                // first entry gets a preset InputValue, which is localized hint text.
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.SelectFolderAction_StartFolder,
                Title = LanguageUtil.GetValue(LanguageKey.SelectFolder),
                Tip = LanguageUtil.GetValue(LanguageKey.SelectFolderTipTwo),
                Items = new BindableCollection<AtomicOperationItemInfo> {
                    new() {
                        // Item Ids are the ToString names of LanguageKey members. For example,
                        // LanguageKey.Variable yields "Variable", while the visible Label is
                        // localized separately.
                        Id = LanguageKey.NUMBER753_KeyBroad.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Edit)
                    },
                    new() {
                        Id = LanguageKey.Variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Variable)
                    }
                },
                InputValue = LanguageUtil.GetValue(LanguageKey.SelectFolderTipThree)
            },
            new() {
                TemplateType = AtomicOperationType.CanSingleInputSelect,
                Type = LanguageKey.SelectFile,
                Title = LanguageUtil.GetValue(LanguageKey.SelectFile),
                Tip = LanguageUtil.GetValue(LanguageKey.SelectFileTip),
                Items = new BindableCollection<AtomicOperationItemInfo> {
                    new() {
                        // The file entry offers the same two choices but starts with an empty
                        // input.
                        Id = LanguageKey.Edit.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Edit)
                    },
                    new() {
                        Id = LanguageKey.Variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Variable)
                    }
                }
            },
            new() {
                TemplateType = AtomicOperationType.CheckBox,
                Type = LanguageKey.TopLevel,
                Title = LanguageUtil.GetValue(LanguageKey.TopLevel),
                Tip = LanguageUtil.GetValue(LanguageKey.TopLevelTip),
                IsChecked = true
            },
            new() {
                TemplateType = AtomicOperationType.CheckBox,
                Type = LanguageKey.FocusAfterComplete,
                Title = LanguageUtil.GetValue(LanguageKey.FocusAfterComplete),
                Tip = LanguageUtil.GetValue(LanguageKey.FocusAfterCompleteTip),
                IsChecked = true
            }
        };

        // Each output entry lets the user choose between discarding the value and storing it in a
        // variable.
        Output = new BindableCollection<AtomicOperationInfo> {
            new() {
                // The FilePath output defaults new variables to the String type; the NotExistValue
                // entry below sets no default type.
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.FilePath,
                Title = LanguageUtil.GetValue(LanguageKey.Output),
                Tip = LanguageUtil.GetValue(LanguageKey.OutputSaveVariableTip),
                Items = new BindableCollection<AtomicOperationItemInfo> {
                    new() {
                        // Choosing this Id means the selected path is not stored anywhere.
                        Id = LanguageKey.DisableOutput.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.DisableOutput)
                    },
                    new() {
                        Id = LanguageKey.Variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Variable)
                    }
                },
                DefaultVariableType = VariableValueType.String
            },
            new() {
                TemplateType = AtomicOperationType.SingleSelect,
                Type = LanguageKey.NotExistValue,
                Title = LanguageUtil.GetValue(LanguageKey.NotExistValue),
                Tip = LanguageUtil.GetValue(LanguageKey.NotExistValueTip),
                Items = new BindableCollection<AtomicOperationItemInfo> {
                    new() {
                        // Same choice for the NotExistValue result.
                        Id = LanguageKey.DisableOutput.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.DisableOutput)
                    },
                    new() {
                        Id = LanguageKey.Variable.ToString(),
                        Label = LanguageUtil.GetValue(LanguageKey.Variable)
                    }
                }
            }
        };

        // The other group holds a single free-text entry for the selected folder path, with no tip
        // and no choice items.
        Other = new BindableCollection<AtomicOperationInfo> {
            new() {
                // SingleInput shows only a text field, so no Items collection is needed here.
                TemplateType = AtomicOperationType.SingleInput,
                Type = LanguageKey.SelectedFloderPath,
                Title = LanguageUtil.GetValue(LanguageKey.SelectedFloderPath),
            }
        };
    }
}
