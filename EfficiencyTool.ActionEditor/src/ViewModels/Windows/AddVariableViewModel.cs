using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using System.Collections.Generic;
using System.Linq;

namespace EfficiencyTool.ActionEditor.ViewModels.Windows
{
    /// <summary>
    /// 添加变量弹窗: names a new pool variable and picks its type, default value, remark and
    /// state flag. A name already in the pool is refused.
    /// </summary>
    public class AddVariableViewModel : ViewModelBase
    {
        /// <param name="names">names already in the pool</param>
        /// <param name="variable">the variable being edited, or null for a new one</param>
        /// <param name="valueTypes">the types the field accepts; empty accepts all</param>
        /// <param name="name">the proposed name</param>
        /// <param name="defaultValueType">the type chosen first</param>
        public AddVariableViewModel(List<string> names, VariablePoolInfo variable, List<VariableValueType> valueTypes, string name, VariableValueType defaultValueType)
        {
            AddVariable = new AddVariableModel { Names = names ?? new List<string>() };
            var types = AddVariable.ValueTypeList.Where(x => valueTypes == null || valueTypes.Count == 0 || valueTypes.Contains(x.ValueType.Value)).ToList();
            AddVariable.ValueTypes.AddRange(types.Count > 0 ? types : AddVariable.ValueTypeList);
            if (variable != null)
            {
                AddVariable.IsEdit = true;
                AddVariable.Names.Remove(variable.Name);
                AddVariable.ValueType = variable.ValueType;
                AddVariable.DefaultValue = variable.Value?.ToString();
                AddVariable.Remark = variable.Remark;
                AddVariable.IsUsedAsState = variable.IsUsedAsState;
                Name = variable.Name;
            }
            else
            {
                AddVariable.ValueType = AddVariable.ValueTypes.Any(x => x.ValueType == defaultValueType) ? defaultValueType : AddVariable.ValueTypes.First().ValueType.Value;
                Name = name;
            }
            DisplayName = LanguageUtil.GetValue(LanguageKey.NUMBER271_AddVariable);
        }

        /// <summary>
        /// 变量
        /// </summary>
        public AddVariableModel AddVariable { get; set; }

        private string _name;

        /// <summary>
        /// 变量名
        /// </summary>
        public string Name
        {
            get => _name;
            set
            {
                if (string.Equals(_name, value, System.StringComparison.Ordinal))
                {
                    return;
                }
                _name = value;
                AddVariable.IsError = IsNameTaken(value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 保存: refused while the name is empty or already taken.
        /// </summary>
        public void SaveCmd()
        {
            AddVariable.IsError = IsNameTaken(Name);
            if (AddVariable.IsError)
            {
                return;
            }
            Name = Name.Trim();
            Close(true);
        }

        /// <summary>
        /// 取消
        /// </summary>
        public void CancelCmd()
        {
            Close(false);
        }

        private bool IsNameTaken(string name)
        {
            return string.IsNullOrWhiteSpace(name) || AddVariable.Names.Contains(name.Trim());
        }
    }
}
