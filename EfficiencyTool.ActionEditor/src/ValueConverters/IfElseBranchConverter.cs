using System;
using System.Collections;
using System.Windows.Data;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.Common.Enums;

namespace EfficiencyTool.ActionEditor.ValueConverters
{
    /// <summary>
    /// The children of an IfElse row that run in one branch, as the engine picks them: those
    /// marked conditionOk for the parameter conditionOk, the others for any other parameter.
    /// </summary>
    public class IfElseBranchConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var isConditionOk = Equals(LanguageKey.conditionOk, parameter);
            return new ListCollectionView((IList)value)
            {
                Filter = x => (((CombinationActionAtomicOperationInfo)x).Data?.VariableType == LanguageKey.conditionOk) == isConditionOk
            };
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
