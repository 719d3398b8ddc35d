/*
 * Holds one named variable with its value type, value, remark and a flag for state jumps; every
 * setter compares the new value with its private backing field and raises the inherited change
 * notification only when they differ, so a repeated assignment fires no event.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    /// <summary>
    /// 变量池
    /// </summary>
    public class VariablePoolInfo : NotifyPropertyChanged
    {
        /// <summary>
        /// 变量值类型
        /// </summary>
        public VariableValueType ValueType
        {
            get => ValueType1;
            set
            {
                // Enum values compare by value, so reassigning the current type does nothing.
                if (ValueType1 == value) return;
                ValueType1 = value;
                OnPropertyChanged();
            }
        }
        
        /// <summary>
        /// 变量名称
        /// </summary>
        public string Name
        {
            get => Name1;
            set
            {
                // Ordinal comparison is case-sensitive: changing "count" to "Count" notifies,
                // while null to null does not.
                if (string.Equals(Name1, value, System.StringComparison.Ordinal)) return;
                Name1 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 变量值
        /// </summary>
        public object Value
        {
            get => Value1;
            set
            {
                // object.Equals handles null and boxed values: a boxed int 5 replacing a boxed int
                // 5 is skipped, but a long 5 replacing an int 5 counts as a change.
                if (object.Equals(Value1, value)) return;
                Value1 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 变量备注
        /// </summary>
        public string Remark
        {
            get => Remark1;
            set
            {
                if (string.Equals(Remark1, value, System.StringComparison.Ordinal)) return;
                Remark1 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 是否作为流程状态跳转的依据
        /// </summary>
        public bool IsUsedAsState
        {
            get => IsUsedAsState1;
            set
            {
                if (IsUsedAsState1 == value) return;
                IsUsedAsState1 = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Backing fields are used only by the properties above; writing them directly skips
        /// notification.
        /// </summary>
        private VariableValueType ValueType1;

        private string Name1;

        private object Value1;

        private string Remark1;

        private bool IsUsedAsState1;

    }
}
