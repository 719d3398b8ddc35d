/*
 * Backs the dialog that edits one atomic action. It asks AtomicOperationFactory for an operation
 * whose fields sit in four sections (Conventional, Advanced, Output, Other), gives select fields a
 * default choice, and on save turns the visible fields into an ActionList stored in Data. Each
 * change command first runs Check, then hands the field to the matching handler on the operation
 * and calls UpdateUI, which recomputes the four section flags. Check also handles the add-variable
 * option: it opens a dialog, adds the new variable to the operation's pool and to every field's
 * options, and announces it on the event aggregator. The constructor publishes
 * IsShowAtomicOperationView true and ClosedCmd publishes false, both under the operation's
 * combination editor token.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Factorys;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Extends;
using Stylet;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace EfficiencyTool.ActionEditor.ViewModels.Windows
{
    /// <summary>
    /// 原子操作视图模型
    /// </summary>
    public class AtomicOperationViewModel : ViewModelBase
    {

        /// <summary>
        /// 原子操作
        /// </summary>
        private AtomicOperationBase _AtomicOperation;

        /// <summary>
        /// 原子操作
        /// </summary>
        public AtomicOperationBase AtomicOperation
        {
            get { return _AtomicOperation; }
            set
            {
                // Skips the change notification when an operation equal by Equals is set again.
                if (Equals(_AtomicOperation, value))
                {
                    return;
                }
                this._AtomicOperation = value;
                OnPropertyChanged("AtomicOperation");
            }
        }

        /// <summary>
        /// 回调
        /// </summary>
        public System.Action CallBack;

        /// <summary>
        /// 值
        /// </summary>
        public ActionList Data { get; set; }

        /// <summary>
        /// 运行时,变量出现的地方
        /// </summary>
        public LanguageKey VariableType { get; set; } = LanguageKey.NUMBER022_RuntimeInput;

        /// <summary>
        /// 查看帮助
        /// </summary>
        public string ViewHelp => LanguageUtil.GetValue(LanguageKey.NUMBER333_ViewHelp);

        /// <summary>
        /// 常规
        /// </summary>
        public string Routine => LanguageUtil.GetValue(LanguageKey.NUMBER250_Routine);

        /// <summary>
        /// 高级
        /// </summary>
        public string Senior => LanguageUtil.GetValue(LanguageKey.NUMBER326_Senior);

        /// <summary>
        /// 输出
        /// </summary>
        public string Output => LanguageUtil.GetValue(LanguageKey.NUMBER873_Output);

        /// <summary>
        /// 其他
        /// </summary>
        public string Other => LanguageUtil.GetValue(LanguageKey.NUMBER646_Other);

        /// <summary>
        /// 保存
        /// </summary>
        public string Save => LanguageUtil.GetValue(LanguageKey.NUMBER1300_Save);

        /// <summary>
        /// 取消
        /// </summary>
        public string Cancel => LanguageUtil.GetValue(LanguageKey.NUMBER309_Cancel);

        /// <summary>
        /// 延迟等待
        /// </summary>
        public string DelayWaiting => LanguageUtil.GetValue(LanguageKey.NUMBER777_DelayWaiting);

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark => LanguageUtil.GetValue(LanguageKey.NUMBER30_Remark);


        /// <summary>
        /// 是否显示常规
        /// </summary>
        private bool _IsShowConventional;

        /// <summary>
        /// 是否显示常规
        /// </summary>
        public bool IsShowConventional
        {
            get { return _IsShowConventional; }
            set
            {
                // These four flags are set only by UpdateUI, and the guard raises a notification
                // only when a flag actually flips.
                if (_IsShowConventional == value)
                {
                    return;
                }
                this._IsShowConventional = value;
                OnPropertyChanged("IsShowConventional");
            }
        }

        /// <summary>
        /// 是否显示高级
        /// </summary>
        private bool _IsShowAdvanced;

        /// <summary>
        /// 是否显示高级
        /// </summary>
        public bool IsShowAdvanced
        {
            get { return _IsShowAdvanced; }
            set
            {
                if (_IsShowAdvanced == value)
                {
                    return;
                }
                this._IsShowAdvanced = value;
                OnPropertyChanged("IsShowAdvanced");
            }
        }

        /// <summary>
        /// 是否显示输出
        /// </summary>
        private bool _IsShowOutput;

        /// <summary>
        /// 是否显示输出
        /// </summary>
        public bool IsShowOutput
        {
            get { return _IsShowOutput; }
            set
            {
                if (_IsShowOutput == value)
                {
                    return;
                }
                this._IsShowOutput = value;
                OnPropertyChanged("IsShowOutput");
            }
        }

        /// <summary>
        /// 是否显示其他
        /// </summary>
        private bool _IsShowOther;

        /// <summary>
        /// 是否显示其他
        /// </summary>
        public bool IsShowOther
        {
            get { return _IsShowOther; }
            set
            {
                if (_IsShowOther == value)
                {
                    return;
                }
                this._IsShowOther = value;
                OnPropertyChanged("IsShowOther");
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        public AtomicOperationViewModel(ActionType actionType, List<VariablePoolInfo> variables, string token, ActionList data = null)
        {
            try
            {
                // The data argument goes only to the factory. The Data property is not set here,
                // so it stays null until SaveCmd assigns it.
                this.AtomicOperation = AtomicOperationFactory.Create(actionType, variables, token, data);
                // Any section may be null. Each field in a non-null section gets a default choice,
                // which may run its change command and so reach the operation before the dialog is
                // shown.
                if (this.AtomicOperation.Conventional != null)
                {
                    foreach (var v in this.AtomicOperation.Conventional)
                    {
                        SetSelectDefaultValue(v);
                    }
                }
                if (this.AtomicOperation.Advanced != null)
                {
                    foreach (var v in this.AtomicOperation.Advanced)
                    {
                        SetSelectDefaultValue(v);
                    }
                }
                if (this.AtomicOperation.Output != null)
                {
                    foreach (var v in this.AtomicOperation.Output)
                    {
                        SetSelectDefaultValue(v);
                    }
                }
                if (this.AtomicOperation.Other != null)
                {
                    foreach (var v in this.AtomicOperation.Other)
                    {
                        SetSelectDefaultValue(v);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure while building or defaulting is logged. A failure while defaulting does
                // not stop the dialog from opening; a failure to build the operation is passed on.
                LogUtil.Logger.Error(ex.Message, ex);
                // A null operation here means the factory threw or returned null, since reading
                // the sections of a null operation throws. Rethrowing stops the view model from
                // existing without an operation.
                if (this.AtomicOperation == null)
                {
                    throw;
                }
            }
            this.DisplayName = "";
            // Runs after defaulting, so the section flags reflect fields that the default choices
            // showed or hid.
            this.UpdateUI();
            // Pairs with the false that ClosedCmd publishes on the same token, so listeners of the
            // combination editor know this view is open.
            EventAggregator.Publish(new Dictionary<string, object>
            {
                { "IsShowAtomicOperationView", true }
            }, AtomicOperation.CombinationActionEditorEventAggregatorToken);
        }

        /// <summary>
        /// 单选选项值改变命令
        /// </summary>
        /// <param name="item"></param>
        public void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
            // When Check returns false (missing required text, or the add-variable option was
            // handled), the operation never sees this change and the section flags are not
            // refreshed.
            if (!this.Check(item))
            {
                return;
            }
            this.AtomicOperation.SingleSelectChangedCmd(item);
            // Refreshed after the handler because the handler may show or hide other fields.
            this.UpdateUI();
        }

        /// <summary>
        /// 复选选项值改变命令
        /// </summary>
        /// <param name="item"></param>
        public void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
            // Same guard and refresh as SingleSelectChangedCmd; only the operation handler
            // differs.
            if (!this.Check(item))
            {
                return;
            }
            this.AtomicOperation.MultipleSelectChangedCmd(item);
            this.UpdateUI();
        }

        /// <summary>
        /// 单选输入选项值改变命令
        /// </summary>
        /// <param name="item"></param>
        public void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
            if (!this.Check(item))
            {
                return;
            }
            this.AtomicOperation.SingleInputSelectChangedCmd(item);
            this.UpdateUI();
        }

        /// <summary>
        /// 多选输入选项值改变命令
        /// </summary>
        /// <param name="item"></param>
        public void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
            if (!this.Check(item))
            {
                return;
            }
            this.AtomicOperation.MultipleInputSelectChangedCmd(item);
            this.UpdateUI();
        }

        /// <summary>
        /// 按钮命令
        /// </summary>
        /// <param name="item"></param>
        public void ButtonCmd(AtomicOperationItemInfo item)
        {
            // Buttons bypass Check and UpdateUI, so the operation handles the click alone.
            this.AtomicOperation.ButtonCmd(item);
        }

        /// <summary>
        /// 确定命令
        /// </summary>
        public void SaveCmd()
        {
            // Two visible output fields may not write to the same variable name. Fields with an
            // empty name are ignored, so several unnamed outputs are allowed. The first name that
            // appears twice is put into the message in place of the "XXX" placeholder, and the
            // dialog stays open.
            // A required field that is left empty keeps the dialog open.
            var sections = new[] { this.AtomicOperation.Conventional, this.AtomicOperation.Advanced, this.AtomicOperation.Output, this.AtomicOperation.Other };
            // Only fields marked required are passed to Check. Check itself skips hidden fields
            // for the empty-text test, but it still opens the add-variable dialog if that option
            // is chosen.
            if (sections.Where(x => x != null).SelectMany(x => x).Any(x => !x.CanNull && !this.Check(x)))
            {
                return;
            }
            // Example: visible outputs named a, b and a form the groups a (2) and b (1). Group a
            // is returned, so a goes into the error message.
            var output = this.AtomicOperation.Output?.Where(x => x.IsShow == true && !string.IsNullOrEmpty(x.Item.Name)).GroupBy(x => x.Item.Name).FirstOrDefault(x => x.Count() > 1);
            if (output != null)
            {
                Notifier?.ShowError(LanguageUtil.GetValue(LanguageKey.NUMBER411_IsRepeat).Replace("XXX", output.Key));
                return;
            }
            var top = this.AtomicOperation.VerticalOffset;
            // Data is replaced before the delay check, so a delay error leaves it holding this new
            // list with no variables yet.
            this.Data = new ActionList();
            this.Data.ActionType = this.AtomicOperation.ActionType;
            this.Data.VariableType = VariableType;
            if (this.AtomicOperation.IsShowDelay)
            {
                // A ticked delay must be a whole number of milliseconds, 0 or more.
                this.AtomicOperation.DelayIsError = this.AtomicOperation.IsDelay && !(int.TryParse(this.AtomicOperation.Delay, out var delay) && delay >= 0);
                // Assigning the flag also clears an earlier error once the delay is fixed or
                // unticked. When the delay is unticked, any text passes.
                if (this.AtomicOperation.DelayIsError)
                {
                    return;
                }
                // When the delay option is shown, these two entries come first in InputVariables.
                // Both are written even when the delay is unticked, and Delay is stored through
                // TryInt as a number.
                this.Data.InputVariables.Add(new VariableInfo
                {
                    Type = LanguageKey.OperationMulInterval,
                    ValueType = VariableValueType.NUMBER4_Number,
                    Value = this.AtomicOperation.Delay.TryInt()
                });
                this.Data.InputVariables.Add(new VariableInfo
                {
                    Type = LanguageKey.OperationIsMul,
                    ValueType = VariableValueType.NUMBER2_Bool,
                    Value = this.AtomicOperation.IsDelay
                });
            }
            // Conventional and Advanced fields become inputs, while Output and Other fields become
            // outputs. GetVariableInfo returns null for hidden fields and window-handle choices,
            // and those are left out. Order follows section order, then field order.
            if (this.AtomicOperation.Conventional != null)
            {
                foreach (var v in this.AtomicOperation.Conventional)
                {
                    var model = GetVariableInfo(v);
                    if (model != null)
                    {
                        this.Data.InputVariables.Add(model);
                    }
                }
            }
            if (this.AtomicOperation.Advanced != null)
            {
                foreach (var v in this.AtomicOperation.Advanced)
                {
                    var model = GetVariableInfo(v);
                    if (model != null)
                    {
                        this.Data.InputVariables.Add(model);
                    }
                }
            }
            if (this.AtomicOperation.Output != null)
            {
                foreach (var v in this.AtomicOperation.Output)
                {
                    var model = GetVariableInfo(v);
                    if (model != null)
                    {
                        this.Data.OutputVariables.Add(model);
                    }
                }
            }
            if (this.AtomicOperation.Other != null)
            {
                foreach (var v in this.AtomicOperation.Other)
                {
                    var model = GetVariableInfo(v);
                    if (model != null)
                    {
                        this.Data.OutputVariables.Add(model);
                    }
                }
            }
            var s = JsonUtil.ObjectToJson(this.Data);
            // Runs after Data is complete, so the callback can read it. Close follows.
            CallBack?.Invoke();
            // Passes the action type to AsynSend under the Make_Shortcuts and Atomic_Operation
            // tags, as ViewTutorialCmd and Check do with their own tags.
            AsynSend("Make_Shortcuts", "Atomic_Operation", this.AtomicOperation.ActionType.ToString());
            Close();
        }

        /// <summary>
        /// 取消命令
        /// </summary>
        public void CancelCmd()
        {
            // Data is not touched here; only SaveCmd assigns it.
            Close();
        }

        /// <summary>
        /// 底部命令
        /// </summary>
        public void BottomCmd()
        {
            // Scrolls the field list to its end by moving the offset to the largest scrollable
            // value.
            this.AtomicOperation.VerticalOffset = this.AtomicOperation.ScrollableHeight;
        }

        /// <summary>
        /// 备注显示命令
        /// </summary>
        public void RemarkIsVisibleChangedCmd()
        {
            // Copies the trimmed text of the first Other field whose Type is the remark key into
            // the operation's Remark. The result is null when Other is null, when no such field
            // exists, or when its text is null.
            this.AtomicOperation.Remark = this.AtomicOperation.Other?.FirstOrDefault(x => LanguageKey.NUMBER1518_Remark == x.Type)?.InputValue?.Trim();
        }

        /// <summary>
        /// 查看教程
        /// </summary>
        public void ViewTutorialCmd()
        {
            try
            {
                // The help request is sent before the URL is opened, so it goes out even if
                // opening fails.
                AsynSend("Make_Shortcuts", "Atomic_Operation_Help", this.AtomicOperation.ActionType.ToString());
                // Any exception from starting the tutorial URL is only logged.
                Process.Start(this.AtomicOperation.TutorialUrl);
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 窗口已关闭命令
        /// </summary>
        public override void ClosedCmd()
        {
            // Publishes false under the same token the constructor used for true, so the pair
            // brackets the time the view is open.
            base.ClosedCmd();
            EventAggregator.Publish(new Dictionary<string, object>
            {
                { "IsShowAtomicOperationView", false }
            }, AtomicOperation.CombinationActionEditorEventAggregatorToken);
        }

        /// <summary>
        /// 设置选项默认值
        /// </summary>
        /// <param name="v"></param>
        private void SetSelectDefaultValue(AtomicOperationInfo v)
        {
            // Only the three single-choice select kinds get a default. MultipleSelect fields and
            // input fields are left as the factory built them.
            if (AtomicOperationType.SingleSelect == v.TemplateType ||
                        AtomicOperationType.CanSingleInputSelect == v.TemplateType ||
                        AtomicOperationType.CanMultipleInputSelect == v.TemplateType)
            {
                // The order of precedence: an existing choice is kept. Otherwise, typed text
                // selects the keyboard-input option, which may be absent and leave Item null.
                // Otherwise, the first option is taken.
                var edit = false;
                if (v.Item != null)
                {
                    edit = true;
                }
                else if (!string.IsNullOrEmpty(v.InputValue))
                {
                    v.Item = v.Items.FirstOrDefault(x => x.Id == LanguageKey.NUMBER753_KeyBroad.ToString());
                    edit = true;
                }
                // Example: with no choice, empty text and Items = [A, B], Item becomes A. With
                // Items empty, Item stays null and no command runs.
                if (v.Items.Count > 0 && v.Item == null)
                {
                    v.Item = v.Items.First();
                    edit = true;
                }
                // The matching change command goes through Check, so a required field may show its
                // error here, and the operation sees the default only if Check passes.
                if (edit)
                {
                    if (AtomicOperationType.SingleSelect == v.TemplateType)
                    {
                        this.SingleSelectChangedCmd(v);
                    }
                    else if (AtomicOperationType.CanSingleInputSelect == v.TemplateType)
                    {
                        this.SingleInputSelectChangedCmd(v);
                    }
                    else if (AtomicOperationType.CanMultipleInputSelect == v.TemplateType)
                    {
                        this.MultipleInputSelectChangedCmd(v);
                    }
                }
            }
        }

        /// <summary>
        /// 获取变量
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public VariableInfo GetVariableInfo(AtomicOperationInfo item)
        {
            // Hidden fields produce no variable, so SaveCmd leaves them out.
            if (!item.IsShow)
            {
                return null;
            }
            // The selected option's type wins. Without a selection the type is String, which the
            // CheckBox branch overrides below.
            var valueType = item.Item?.ValueType ?? VariableValueType.NUMBER0_String;
            var model = new VariableInfo
            {
                Type = item.Type,
                ValueType = valueType
            };
            if (AtomicOperationType.SingleSelect == item.TemplateType)
            {
                // A window-handle choice yields no variable at all.
                if (item.Item.Id == LanguageKey.NUMBER1133_WindowHandel.ToString())
                {
                    return null;
                }
                // An option with no Name is a fixed value and is stored by Id in Value. A named
                // option, such as one Check makes for a new variable, is stored by Name with Value
                // left unset.
                if (string.IsNullOrEmpty(item.Item.Name))
                {
                    model.Value = item.Item.Id;
                }
                else
                {
                    model.Name = item.Item.Name;
                }
            }
            // This starts a new if chain, so a SingleSelect field falls through it untouched.
            if (AtomicOperationType.MultipleSelect == item.TemplateType)
            {
                var v = new List<MultipleSelectInfo>();
                // Example: selected items A (Id only) and v1 (named) give a two-entry list, the
                // first holding only Id A and the second only Name v1. JsonUtil then serializes
                // the list.
                foreach (var selectedItem in item.SelectedItems)
                {
                    if (string.IsNullOrEmpty(selectedItem.Name))
                    {
                        v.Add(new MultipleSelectInfo
                        {
                            Id = selectedItem.Id
                        });
                    }
                    else
                    {
                        v.Add(new MultipleSelectInfo
                        {
                            Name = selectedItem.Name
                        });
                    }
                }
                model.Value = JsonUtil.ObjectToJson(v);
            }
            else if (AtomicOperationType.CanSingleInputSelect == item.TemplateType ||
                AtomicOperationType.CanMultipleInputSelect == item.TemplateType)
            {
                // With no selection or the keyboard option, the typed text is the value. Otherwise
                // the selection is handled as in the SingleSelect branch.
                if (item.Item == null || item.Item.Id == LanguageKey.NUMBER753_KeyBroad.ToString())
                {
                    model.Value = item.InputValue;
                }
                else
                {
                    if (item.Item.Id == LanguageKey.NUMBER1133_WindowHandel.ToString())
                    {
                        return null;
                    }
                    if (string.IsNullOrEmpty(item.Item.Name))
                    {
                        model.Value = item.Item.Id;
                    }
                    else
                    {
                        model.Name = item.Item.Name;
                    }
                }
            }
            else if (AtomicOperationType.SingleInput == item.TemplateType ||
                AtomicOperationType.MultipleInput == item.TemplateType ||
                AtomicOperationType.Button == item.TemplateType)
            {
                model.Value = item.InputValue;
            }
            else if (AtomicOperationType.CheckBox == item.TemplateType)
            {
                // A check box always yields a Bool, whatever option is selected.
                model.ValueType = VariableValueType.NUMBER2_Bool;
                model.Value = item.IsChecked;
            }
            // Template types not matched above still yield a variable with only Type and ValueType
            // set.
            return model;
        }

        /// <summary>
        /// 检查
        /// </summary>
        /// <returns></returns>
        public bool Check(AtomicOperationInfo item)
        {
            // Returning false tells the caller not to pass the change on to the operation, or
            // SaveCmd not to save: a shown required field left without text while nothing or
            // keyboard input is chosen, or choosing the add-variable option. Any other field with
            // nothing chosen passes.
            if (!item.CanNull && item.IsShow && (item.Item == null || item.Item.Id == LanguageKey.NUMBER753_KeyBroad.ToString()) && string.IsNullOrWhiteSpace(item.InputValue))
            {
                // The field's Title is used as the error text.
                Notifier?.ShowError(item.Title);
                return false;
            }
            if (item.Item == null)
            {
                return true;
            }
            // The text box is editable only while the keyboard-input option is chosen.
            item.IsReadOnly = item.Item.Id != LanguageKey.NUMBER753_KeyBroad.ToString();
            if (item.Item.Id == LanguageKey.NUMBER271_AddVariable.ToString())
            {
                // The dialog receives the names already in the pool, plus the field's allowed
                // value types, its type and its default variable type.
                var model = new AddVariableViewModel(AtomicOperation.Variables.Select(x => x.Name).ToList(), null, item.ValueTypes, item.Type.ToString(), item.DefaultVariableType);
                var dialog_result = this.ShowDialog(model);
                // On cancel, the choice falls back to the field's window-handle option if it has
                // one, else to its first option. Returning false keeps the add-variable choice
                // from reaching the operation.
                if (dialog_result != true)
                {
                    item.Item = item.Items.FirstOrDefault(x => x.Id == LanguageKey.NUMBER1133_WindowHandel.ToString());
                    if (item.Item == null)
                    {
                        item.Item = item.Items.FirstOrDefault();
                        // Only this path needs a new read-only value. The window-handle option is
                        // already read-only from the IsReadOnly assignment made before the dialog.
                        item.IsReadOnly = item.Item.Id != LanguageKey.NUMBER753_KeyBroad.ToString();
                    }
                    return false;
                }
                var v = new VariablePoolInfo
                {
                    ValueType = model.AddVariable.ValueType,
                    Name = model.Name,
                    Value = model.AddVariable.Value,
                    Remark = model.AddVariable.Remark,
                    IsUsedAsState = model.AddVariable.IsUsedAsState
                };
                // The variable goes into the operation's pool first, so later add-variable dialogs
                // receive its name.
                this.AtomicOperation.Variables.Add(v);
                // Shares the new variable with the combination editor through the same token as
                // the open and close messages.
                EventAggregator.Publish(new Dictionary<string, object>
                {
                    { "AddVariable", v }
                }, this.AtomicOperation.CombinationActionEditorEventAggregatorToken);
                var newItem = new AtomicOperationItemInfo
                {
                    ValueType = v.ValueType,
                    Name = v.Name,
                    Label = v.Name
                };
                // Every field in every section, not just select fields, gets the new option.
                this.UpdateVariable(newItem);
                // Only single-choice select fields switch to the new option. Such a field then
                // holds a named option, which is stored by Name on save.
                if (AtomicOperationType.SingleSelect == item.TemplateType ||
                        AtomicOperationType.CanSingleInputSelect == item.TemplateType ||
                        AtomicOperationType.CanMultipleInputSelect == item.TemplateType)
                {
                    item.Item = newItem;
                }
                AsynSend("Make_Shortcuts", "Add_Variables", "Option_Added");
                // Returns false even on success, so the caller does not forward the change and
                // does not run UpdateUI for it.
                return false;
            }
            return true;
        }

        /// <summary>
        /// 更新变量
        /// </summary>
        /// <param name="item"></param>
        public void UpdateVariable(AtomicOperationItemInfo item)
        {
            // Appends without checking for duplicates. Null sections are skipped, but each field
            // in a non-null section needs a non-null Items list.
            if (this.AtomicOperation.Conventional != null)
            {
                foreach (var v in this.AtomicOperation.Conventional)
                {
                    v.Items.Add(item);
                }
            }
            if (this.AtomicOperation.Advanced != null)
            {
                foreach (var v in this.AtomicOperation.Advanced)
                {
                    v.Items.Add(item);
                }
            }
            if (this.AtomicOperation.Output != null)
            {
                foreach (var v in this.AtomicOperation.Output)
                {
                    v.Items.Add(item);
                }
            }
            if (this.AtomicOperation.Other != null)
            {
                foreach (var v in this.AtomicOperation.Other)
                {
                    v.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// 更新ui
        /// </summary>
        public void UpdateUI()
        {
            // A section is shown only when at least one of its fields is visible. A null or empty
            // section stays hidden.
            this.IsShowConventional = this.AtomicOperation.Conventional != null && this.AtomicOperation.Conventional.Count(x => x.IsShow == true) > 0;
            this.IsShowAdvanced = this.AtomicOperation.Advanced != null && this.AtomicOperation.Advanced.Count(x => x.IsShow == true) > 0;
            this.IsShowOutput = this.AtomicOperation.Output != null && this.AtomicOperation.Output.Count(x => x.IsShow == true) > 0;
            this.IsShowOther = this.AtomicOperation.Other != null && this.AtomicOperation.Other.Count(x => x.IsShow == true) > 0;
            // The operation's own refresh runs after the four flags are set.
            this.AtomicOperation.UpdateUI();
        }
    }
}
