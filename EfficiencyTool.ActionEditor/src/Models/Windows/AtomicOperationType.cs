/*
 * Lists the control templates a field descriptor can use. StringEnumConverter makes Json.NET write
 * names, so CheckBox is stored as "CheckBox", not 6.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace EfficiencyTool.ActionEditor.Models.Windows
{
    /// <summary>
    /// 原子操作模板类型
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum AtomicOperationType
    {
        SingleSelect = 0,
        MultipleSelect = 1,
        CanSingleInputSelect = 2,
        CanMultipleInputSelect = 3,
        SingleInput = 4,
        MultipleInput = 5,
        CheckBox = 6,
        Button = 7,
    }
}
