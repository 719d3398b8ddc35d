/*
 * Backs the form designer dialog, which holds the field definitions parsed from JSON and the
 * editor token that selects the variable pool. Adding and editing open
 * CreateOrEditFormFieldViewModel as a modal dialog, and its settings are copied into a
 * FormDesignInfo only when the dialog returns true. Copy puts the selected field on the clipboard
 * as a one-element JSON list. Paste accepts such a list after checking that its variables exist
 * and are not already bound. Save and cancel only close with true or false, and the caller then
 * reads FormDesign.
 */
using EfficiencyTool.ActionEditor.Models.Variables;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace EfficiencyTool.ActionEditor.ViewModels.Windows
{
    public class FormDesignViewModel : ViewModelBase
    {
        public FormDesignViewModel(string token, string json)
        {
            FormDesign = new FormDesignModel();
            // The JSON must deserialize to a list of field definitions, and those definitions are
            // appended in their stored order.
            FormDesign.FormDesigns.AddRange(json.JsonToObject<List<FormDesignInfo>>());
            FormDesign.CombinationActionEditorEventAggregatorToken = token;
            DisplayName = LanguageUtil.GetValue(LanguageKey.edit_form);
        }

        private FormDesignModel _formDesign;

        /// <summary>
        /// 获取或设置 FormDesign
        /// </summary>
        public FormDesignModel FormDesign
        {
            get { return _formDesign; }
            set
            {
                if (Equals(_formDesign, value))
                {
                    return;
                }
                _formDesign = value;
                OnPropertyChanged();
            }
        }

        private FormDesignInfo _selectFormDesign;

        /// <summary>
        /// 获取或设置 SelectFormDesign
        /// </summary>
        public FormDesignInfo SelectFormDesign
        {
            get { return _selectFormDesign; }
            set
            {
                if (Equals(_selectFormDesign, value))
                {
                    return;
                }
                _selectFormDesign = value;
                // Raises CanCopyCmd as well, because that property is computed from the selection
                // and the copy command's enabled state must refresh.
                OnPropertyChanged(nameof(CanCopyCmd));
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 编辑字段
        /// </summary>
        /// <param name="item"></param>
        public void EditCmd(FormDesignInfo item)
        {
            // The dialog only reads item. Item is changed after the dialog returns true, so
            // cancelling leaves the field untouched.
            var editFormField = new CreateOrEditFormFieldViewModel(FormDesign.CombinationActionEditorEventAggregatorToken, item);
            if (ShowDialog(editFormField) == true)
            {
                var field = editFormField.CreateOrEditFormField;
                item.ActionVariable = field.Variable.Name;
                item.Title = field.FieldTitle;
                item.InputModel = field.InputModel.Value;
                item.HelpText = field.HelpTip;
                item.Group = field.Group;
                item.MinValue = field.MinValue;
                item.MaxValue = field.MaxValue;
                item.ValidationExpression = field.ValidationExpression;
                item.MaxLength = field.MaxLength;
                item.VisibilityExpression = field.VisibilityExpression;
                // CanNull is stored as the inverse of the dialog's IsNotNull flag.
                item.CanNull = !field.IsNotNull;
                item.OptionalValue = field.OptionalValue;
            }
        }

        /// <summary>
        /// 删除字段
        /// </summary>
        public void DeleteCmd(FormDesignInfo item)
        {
            // The field is removed only after the user answers Yes.
            if (Equals(MessageBoxResult.Yes, ShowMessageBox($"确定要删除字段{item.Title}么？", null, MessageBoxButton.YesNo)))
            {
                FormDesign.FormDesigns.Remove(item);
            }
        }

        /// <summary>
        /// 复制字段
        /// </summary>
        public void CopyCmd()
        {
            // Wrapping the single selection in a list gives the same shape that PasteCmd and the
            // constructor parse, so the copied text can be pasted back.
            ClipboardUtil.SetText(new List<FormDesignInfo>() { SelectFormDesign }.ObjectToJson());
        }

        /// <summary>
        /// 粘贴字段
        /// </summary>
        public void PasteCmd()
        {
            var text = ClipboardUtil.GetText();
            List<FormDesignInfo> formDesigns;
            try
            {
                // Any deserialization failure shows a message and pastes nothing.
                formDesigns = text.JsonToObject<List<FormDesignInfo>>();
            }
            catch
            {
                ShowMessageBox("json解析失败");
                return;
            }
            // Only fields bound to a variable take part in the existence and duplicate checks.
            var variableNames = formDesigns.Where(x => !string.IsNullOrEmpty(x.ActionVariable)).Select(x => x.ActionVariable).ToList();
            // The existence check runs only when the token has a pool. Without a pool, pasted
            // variable names pass unchecked.
            if (GlobalVariable.VariablePools.ContainsKey(FormDesign.CombinationActionEditorEventAggregatorToken))
            {
                var items = GlobalVariable.VariablePools[FormDesign.CombinationActionEditorEventAggregatorToken];
                foreach (var name in variableNames)
                {
                    if (items.FirstOrDefault(x => x.Name == name) == null)
                    {
                        ShowMessageBox("变量不存在：" + name);
                        return;
                    }
                }
            }
            // Pasted names are merged with the names already bound in the form. One Distinct pass
            // then catches clashes within the pasted list and against existing fields.
            variableNames.AddRange(FormDesign.FormDesigns.Where(x => !string.IsNullOrEmpty(x.ActionVariable)).Select(x => x.ActionVariable).ToList());
            var distinctVariableNames = variableNames.Distinct().ToList();
            if (variableNames.Count != distinctVariableNames.Count)
            {
                // Removing each distinct name once leaves only the extra occurrences. For example,
                // [a, b, a] minus a and b leaves [a], which is what the message lists.
                foreach (var item in distinctVariableNames)
                {
                    variableNames.Remove(item);
                }
                ShowMessageBox("已存在重复的字段：" + string.Join(",", variableNames));
                return;
            }
            FormDesign.FormDesigns.AddRange(formDesigns);
        }

        /// <summary>
        /// 添加字段
        /// </summary>
        public void AddFieldCmd()
        {
            // Names already bound by existing fields are passed in, so the dialog offers only
            // unused variables.
            var editFormField = new CreateOrEditFormFieldViewModel(FormDesign.CombinationActionEditorEventAggregatorToken, FormDesign.FormDesigns.Where(x => !string.IsNullOrEmpty(x.ActionVariable)).Select(x => x.ActionVariable).ToList());
            if (ShowDialog(editFormField) == true)
            {
                var field = editFormField.CreateOrEditFormField;
                var item = new FormDesignInfo();
                item.ActionVariable = field.Variable.Name;
                item.Title = field.FieldTitle;
                item.InputModel = field.InputModel.Value;
                item.HelpText = field.HelpTip;
                item.Group = field.Group;
                item.MinValue = field.MinValue;
                item.MaxValue = field.MaxValue;
                item.ValidationExpression = field.ValidationExpression;
                item.MaxLength = field.MaxLength;
                item.VisibilityExpression = field.VisibilityExpression;
                item.CanNull = !field.IsNotNull;
                item.OptionalValue = field.OptionalValue;
                // New fields are always appended at the end of the list.
                FormDesign.FormDesigns.Add(item);
            }
        }

        public void SaveCmd()
        {
            Close(true);
        }

        public void CancelCmd()
        {
            Close(false);
        }

        /// <summary>
        /// Computed from SelectFormDesign and refreshed by that property's setter.
        /// </summary>
        public bool CanCopyCmd
        {
            get { return SelectFormDesign != null; }
        }
    }
}
