/*
 * Lists the field kinds for create-or-edit forms. Shared names carry different numbers than in
 * AtomicOperationType: SingleSelect is 3 here but 0 there, so the two enums are not
 * interchangeable by value.
 */
namespace EfficiencyTool.ActionEditor.Models.Windows
{
    /// <summary>
    /// 创建或编辑表单字段类型
    /// </summary>
    public enum CreateOrEditFormFieldType
    {
        None = 0,
        SingleInput = 1,
        MultipleInput = 2,
        SingleSelect = 3,
        Slider = 4,
        DateSelection = 5,
        CheckBox = 6,
        NumberInput = 7,
        MultipleSelect = 8,
        ColorPicker = 9,
        PasswordBox = 10,
        CanSingleInputSelect = 11,
        FontPicker = 12,
        CanSingleInputSelectV2 = 13,
        Divider = 14,
    }
}
