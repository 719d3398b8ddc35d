/*
 * Backs the dialog that creates or edits one form field, which is tied to a variable from the pool
 * selected by the editor token. The create constructor offers two fixed entries plus the pool
 * variables that have input models and are not already used by another field. The edit constructor
 * offers only the field's own variable, locks the choice and loads the stored settings.
 * VariableChangedCmd rebuilds the input-model choices from the selected variable's value type.
 * SaveCmd closes with true only when a title is set, and the caller then reads
 * CreateOrEditFormField.
 */
using EfficiencyTool.ActionEditor.Models.Variables;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using System.Collections.Generic;
using System.Linq;

namespace EfficiencyTool.ActionEditor.ViewModels.Windows
{
    public class CreateOrEditFormFieldViewModel : ViewModelBase
    {
        public CreateOrEditFormFieldViewModel(string token, List<string> names)
        {
            CreateOrEditFormField = new CreateOrEditFormFieldModel();
            CreateOrEditFormField.CombinationActionEditorEventAggregatorToken = token;
            // The two fixed entries carry only an Id and a Label, with no ValueType or Name.
            // Selecting either one makes VariableChangedCmd fall back to a single text input
            // model.
            var variables = new List<AtomicOperationItemInfo>()
            {
                new AtomicOperationItemInfo(){Id=LanguageKey.available_all.ToString(),Label=LanguageUtil.GetValue(LanguageKey.available_all)},
                new AtomicOperationItemInfo(){Id=LanguageKey.unused.ToString(),Label=LanguageUtil.GetValue(LanguageKey.unused)}
            };
            if (GlobalVariable.VariablePools.ContainsKey(CreateOrEditFormField.CombinationActionEditorEventAggregatorToken))
            {
                foreach (var item in GlobalVariable.VariablePools[CreateOrEditFormField.CombinationActionEditorEventAggregatorToken])
                {
                    // A pool variable is offered only when its value type has input models and its
                    // name is not in names. Names holds the variables already bound by other
                    // fields of the form.
                    if (CreateOrEditFormField.InputModelList.ContainsKey(item.ValueType) && !names.Contains(item.Name))
                    {
                        variables.Add(new AtomicOperationItemInfo() { ValueType = item.ValueType, Name = item.Name, Label = item.Name });
                    }
                }
            }
            CreateOrEditFormField.Variables.AddRange(variables);
            // Variables cannot be empty here because the two fixed entries were just added, so a
            // new field starts on the first fixed entry.
            CreateOrEditFormField.Variable = CreateOrEditFormField.Variables.First();
        }

        public CreateOrEditFormFieldViewModel(string token, FormDesignInfo item)
        {
            CreateOrEditFormField = new CreateOrEditFormFieldModel();
            CreateOrEditFormField.CombinationActionEditorEventAggregatorToken = token;
            if (GlobalVariable.VariablePools.ContainsKey(CreateOrEditFormField.CombinationActionEditorEventAggregatorToken))
            {
                // Finds the pool entry whose name matches the field's stored variable. If none
                // matches, nothing is added and Variable is not set.
                var variable = GlobalVariable.VariablePools[CreateOrEditFormField.CombinationActionEditorEventAggregatorToken].FirstOrDefault(x => x.Name == item.ActionVariable);
                if (variable != null)
                {
                    CreateOrEditFormField.Variables.Add(new AtomicOperationItemInfo() { ValueType = variable.ValueType, Name = variable.Name, Label = variable.Name });
                    CreateOrEditFormField.Variable = CreateOrEditFormField.Variables.First();
                    // Runs before IsFirst is set to true below. The stored InputModel assigned
                    // afterwards overrides whatever this call selects.
                    VariableChangedCmd();
                }
            }
            CreateOrEditFormField.IsCanVariables = false;
            CreateOrEditFormField.FieldTitle = item.Title;
            CreateOrEditFormField.InputModel = item.InputModel.ToEnum<LanguageKey>();
            CreateOrEditFormField.HelpTip = item.HelpText;
            CreateOrEditFormField.Group = item.Group;
            CreateOrEditFormField.OptionalValue = item.OptionalValue;
            CreateOrEditFormField.MinValue = item.MinValue;
            CreateOrEditFormField.MaxValue = item.MaxValue;
            CreateOrEditFormField.ValidationExpression = item.ValidationExpression;
            CreateOrEditFormField.MaxLength = item.MaxLength;
            CreateOrEditFormField.VisibilityExpression = item.VisibilityExpression;
            // The next VariableChangedCmd call only clears this flag and returns, so the first
            // variable-change notification keeps the stored input model.
            CreateOrEditFormField.IsFirst = true;
        }

        private CreateOrEditFormFieldModel _createOrEditFormField;

        /// <summary>
        /// 获取或设置 CreateOrEditFormField
        /// </summary>
        public CreateOrEditFormFieldModel CreateOrEditFormField
        {
            get { return _createOrEditFormField; }
            set
            {
                if (Equals(_createOrEditFormField, value))
                {
                    return;
                }
                _createOrEditFormField = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Replaces the offered input models with those mapped to the selected variable's value
        /// type, or with a single text model when there is no mapping.
        /// </summary>
        public void VariableChangedCmd()
        {
            if (CreateOrEditFormField.IsFirst)
            {
                CreateOrEditFormField.IsFirst = false;
                return;
            }
            CreateOrEditFormField.InputModels.Clear();
            // True when no variable is selected or the selected one has no ValueType, as with the
            // two fixed entries.
            if (!CreateOrEditFormField.Variable?.ValueType.HasValue ?? true)
            {
                CreateOrEditFormField.InputModels.Add(new CreateOrEditFormFieldInputModelInfo() { Type = LanguageKey.text });
            }
            else if (CreateOrEditFormField.InputModelList.ContainsKey(CreateOrEditFormField.Variable.ValueType.Value))
            {
                var inputModels = CreateOrEditFormField.InputModelList[CreateOrEditFormField.Variable.ValueType.Value];
                var models = new List<CreateOrEditFormFieldInputModelInfo>();
                foreach (var item in inputModels)
                {
                    models.Add(new CreateOrEditFormFieldInputModelInfo() { Type = item });
                }
                CreateOrEditFormField.InputModels.AddRange(models);
            }
            else
            {
                CreateOrEditFormField.InputModels.Add(new CreateOrEditFormFieldInputModelInfo() { Type = LanguageKey.text });
            }
            // Defaults the selection to the first offered input model.
            CreateOrEditFormField.InputModel = CreateOrEditFormField.InputModels.FirstOrDefault()?.Type;
        }

        public void SaveCmd()
        {
            //必填项验证
            if (string.IsNullOrEmpty(CreateOrEditFormField.FieldTitle))
            {
                // A missing title leaves the dialog open and shows no message.
                return;
            }

            Close(true);
        }

        public void CancelCmd()
        {
            Close(false);
        }
    }
}
