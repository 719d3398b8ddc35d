/*
 * Reads a date and a calculation type from the input variables and runs one of five date
 * operations: local-to-UTC, UTC-to-local, truncate to the date, add a mix of units, or subtract
 * from a second date. It then copies the results into whichever output variables are present. The
 * result holders start as defaults (today, a zero span, a null string), so outputs that the chosen
 * operation does not touch still get a value. Errors inside the switch either propagate or become
 * a false success flag, depending on the assignment flag.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using System;
using System.Linq;

namespace EfficiencyTool.Action.Actions
{
    // ReSharper disable once UnusedMember.Global
    public class CalculationTimeAction : ActionBase
    {
        public override ActionType ActionType => ActionType.CalculationTime;

        public override void Excute()
        {
            #region 主程序

            // True only when a bool_assignment input exists and its value's ToString is exactly
            // "True"; a missing variable or a null value gives false. The flag also decides
            // whether failures below are rethrown.
            var haveAssignment = "True" == InputVariables.FirstOrDefault(x => x.Type == LanguageKey.bool_assignment)?.Value?.ToString();
            // First throws when there is no type input. This line and the next sit outside the
            // try, so their failures always propagate, even when haveAssignment is false.
            var timeType = InputVariables.First(x => x.Type == LanguageKey.type).Value.ToEnum<LanguageKey>();
            var inputTime = ExpressionUtil.GetValue(InputVariables, LanguageKey.date, Id, VariableValueType.ExoressionOrVariable, haveAssignment).TryDateTime();
            // Subtract never sets outputTime, so its result_date output receives today's date at
            // midnight.
            var outputTime = DateTime.Today;
            var outputTimeSpan = TimeSpan.Zero;
            var formattedStr = (string)null;
            var result = true;

            try
            {
                // A type that matches no case leaves every default in place, and the success flag
                // stays true.
                switch (timeType)
                {
                    case LanguageKey.calculation_type_local_to_utc:
                        // ToUniversalTime treats an Unspecified kind as local, so a parsed value
                        // is shifted by the local offset.
                        outputTime = inputTime.ToUniversalTime();
                        break;

                    case LanguageKey.calculation_type_utc_to_local:
                        // ToLocalTime returns a value that already has Local kind unchanged.
                        outputTime = inputTime.ToLocalTime();
                        break;

                    case LanguageKey.calculation_type_date:
                        // Date keeps the Kind and zeroes the time of day, so 15:30 becomes
                        // midnight of the same day.
                        outputTime = inputTime.Date;
                        break;

                    case LanguageKey.calculation_type_add_time:
                        // Years and months are whole numbers while days through seconds take
                        // fractions; a blank or unreadable unit reads as 0.
                        var years = ExpressionUtil.GetValue(InputVariables, LanguageKey.years, Id, VariableValueType.Expression, haveAssignment).TryInt();
                        var monthss = ExpressionUtil.GetValue(InputVariables, LanguageKey.month, Id, VariableValueType.Expression, haveAssignment).TryInt();
                        var days = ExpressionUtil.GetValue(InputVariables, LanguageKey.day, Id, VariableValueType.Expression, haveAssignment).TryDouble();
                        var hours = ExpressionUtil.GetValue(InputVariables, LanguageKey.hour, Id, VariableValueType.Expression, haveAssignment).TryDouble();
                        var minutes = ExpressionUtil.GetValue(InputVariables, LanguageKey.minute, Id, VariableValueType.Expression, haveAssignment).TryDouble();
                        var seconds = ExpressionUtil.GetValue(InputVariables, LanguageKey.second, Id, VariableValueType.Expression, haveAssignment).TryDouble();
                        // Years and months are added first, and AddMonths clamps to the month's
                        // end: January 31 plus one month lands on the last day of February.
                        // Negative units subtract. A result outside DateTime's range throws
                        // ArgumentOutOfRangeException, which is handled by the catch below.
                        outputTime = inputTime
                            .AddYears(years)
                            .AddMonths(monthss)
                            .AddDays(days)
                            .AddHours(hours)
                            .AddMinutes(minutes)
                            .AddSeconds(seconds);
                        break;

                    case LanguageKey.calculation_type_subtract:
                        var diffEndTime = ExpressionUtil.GetValue(InputVariables, LanguageKey.datetime, Id, VariableValueType.ExoressionOrVariable, haveAssignment).TryDateTime();
                        var diffFormatStr = ExpressionUtil.GetValue(InputVariables, LanguageKey.format, Id, VariableValueType.String, haveAssignment)?.ToString();
                        // The span is end minus start, so an end earlier than the start gives a
                        // negative span: an end of 10:00 and a start of 12:30 give -02:30:00, with
                        // TotalHours -2.5.
                        outputTimeSpan = diffEndTime.Subtract(inputTime);
                        // A custom format that TimeSpan rejects, such as "hh:mm", throws here and
                        // is turned into the failure flag like any other error.
                        formattedStr = !string.IsNullOrEmpty(diffFormatStr) ? outputTimeSpan.ToString(diffFormatStr) : outputTimeSpan.ToString();
                        break;
                }
            }
            catch
            {
                // `throw;` rethrows with the original stack. Otherwise the outputs are still
                // written, using whatever values were set before the failure.
                if (haveAssignment) throw;
                result = false;
            }

            #endregion 主程序

            #region 设置返回值

            // Each output is matched by its Type, and outputs of any other type are left
            // untouched.
            foreach (var outputItem in OutputVariables)
            {
                switch (outputItem.Type)
                {
                    case LanguageKey.is_successful:
                        outputItem.Value = result;
                        continue;

                    case LanguageKey.result_date:
                        outputItem.Value = outputTime;
                        continue;

                    case LanguageKey.total_days:
                        // For every type other than subtract, the span stays zero, so all the
                        // totals are 0.
                        outputItem.Value = outputTimeSpan.TotalDays;
                        continue;
                    case LanguageKey.total_hours:
                        outputItem.Value = outputTimeSpan.TotalHours;
                        continue;
                    case LanguageKey.total_minutes:
                        outputItem.Value = outputTimeSpan.TotalMinutes;
                        continue;
                    case LanguageKey.total_seconds:
                        outputItem.Value = outputTimeSpan.TotalSeconds;
                        continue;
                    case LanguageKey.formatted_string:
                        // formattedStr is null for the other types and after a failure, so the
                        // fallback uses the span's default format, for example "00:00:00".
                        outputItem.Value = formattedStr ?? outputTimeSpan.ToString();
                        continue;
                }
            }

            #endregion 设置返回值
        }
    }
}
