/*
 * Builds one date and time from a source picked by an input variable: parsed text, a millisecond
 * or second timestamp, a date-time value, or the current clock. Month, day, hour, minute and
 * second offsets are then added, and the result is formatted with an optional pattern. Each
 * matching output variable is then filled from that one value, next to a success flag. When the
 * IsIgnoreException input reads "True", failures leave Excute as exceptions instead of only
 * clearing the flag.
 */
using System;
using System.Linq;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Action.Actions
{
	public class GetTimeAction : ActionBase
	{
		public override ActionType ActionType => ActionType.GetTime;

		public override void Excute()
		{
			// The comparison is case-sensitive and ordinal, so only the exact text "True" turns on
			// throwing; a missing variable or null value leaves it false.
			var isIgnoreException = "True".Equals(InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.IsIgnoreException))?.Value?.ToString());
			string timeString = null;
			DateTime? time = null;
			var result = true;
			try
			{
				// No null check here: a missing InputTimeFrom variable throws inside the try and
				// goes to the catch below.
				var inputLanguage = InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.InputTimeFrom)).Value.ToEnum<LanguageKey>();
				var IsUseUTC = "True".Equals(InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.IsUseUTC))?.Value?.ToString());
				switch (inputLanguage)
				{
					case LanguageKey.OriginalString:
						var value = ExpressionUtil.GetValue(InputVariables, LanguageKey.SourceString, Id, VariableValueType.String, isIgnoreException);
						var origin = value == null ? null : value.ToString();
						// On failure the time stays null, so the offsets are skipped and the date
						// outputs fall back as set in the loop below.
						if (string.IsNullOrEmpty(origin))
						{
							if (isIgnoreException)
							{
								throw new Exception(LanguageKey.SourceStringNullorEmptyException.ToString());
							}
							result = false;
						}
						else
						{
							if (DateTime.TryParse(origin, out var dateTime))
							{
								time = dateTime;
							}
							else
							{
								if (isIgnoreException)
								{
									throw new Exception(LanguageKey.ParseDateTimeException.ToString());
								}
								result = false;
							}
						}
						break;
					case LanguageKey.Timestamp:
						// The timestamp is read as milliseconds here and as seconds in the
						// NetTimestamp case.
						time = ExpressionUtil.GetValue(InputVariables, LanguageKey.SourceTimestamp, Id, VariableValueType.Long, true).TryLong().ToDateTime(TimestampEnum.Milliseconds);
						if (IsUseUTC)
						{
							// Adds the current gap between the UTC and local clocks; on a machine
							// at UTC+8 the gap is about -8 hours, so 20:00 becomes 12:00.
							time = time + (DateTime.UtcNow - DateTime.Now);
						}
						break;
					case LanguageKey.NetTimestamp:
						time = ExpressionUtil.GetValue(InputVariables, LanguageKey.SourceTimestamp, Id, VariableValueType.Long, true).TryLong().ToDateTime(TimestampEnum.Seconds);
						if (IsUseUTC)
						{
							time = time + (DateTime.UtcNow - DateTime.Now);
						}
						break;
					case LanguageKey.GetCSSDateTime:
						time = ExpressionUtil.GetValue(InputVariables, LanguageKey.GetCSSDateTime, Id, VariableValueType.DateTime, true).TryDateTime();
						break;
					default:
						// Any other source value, including one that is not handled above, takes
						// the current time.
						time = IsUseUTC ? DateTime.UtcNow : DateTime.Now;
						break;
				}
				// A blank or unreadable offset reads as 0 and leaves the time unchanged.
				var dayDiff = ExpressionUtil.GetValue(InputVariables, LanguageKey.DayDiff, Id, VariableValueType.Int, true).TryDouble();
				var hourDiff = ExpressionUtil.GetValue(InputVariables, LanguageKey.HourDiff, Id, VariableValueType.Int, true).TryDouble();
				var minuteDiff = ExpressionUtil.GetValue(InputVariables, LanguageKey.MinuteDiff, Id, VariableValueType.Int, true).TryDouble();
				var secondDiff = ExpressionUtil.GetValue(InputVariables, LanguageKey.SecondDiff, Id, VariableValueType.Int, true).TryDouble();
				var monthDiff = ExpressionUtil.GetValue(InputVariables, LanguageKey.MonthDiff, Id, VariableValueType.Long, true).TryInt();
				var resultLanguage = ExpressionUtil.GetValue(InputVariables, LanguageKey.OutputTimeLanguage, Id, VariableValueType.String, true);
				var outputLanguage = resultLanguage?.ToString();
				// Months are added first, so the day is clamped before the other offsets: January
				// 31 plus one month and one day gives February 28 or 29, then March 1 or February
				// 29.
				time = time?.AddMonths(monthDiff).AddDays(dayDiff).AddHours(hourDiff).AddMinutes(minuteDiff).AddSeconds(secondDiff);
				if (string.IsNullOrEmpty(outputLanguage))
				{
					// Without a format the current culture's default pattern is used.
					timeString = time?.ToString();
				}
				else
				{
					timeString = time?.ToString(outputLanguage);
				}
			}
			catch (Exception ex)
			{
				if (isIgnoreException)
				{
					// Only the message is kept; the original exception type and stack trace are
					// dropped.
					throw new Exception(ex.Message);
				}
				result = false;
			}
			foreach (var information in OutputVariables)
			{
				switch (information.Type)
				{
					case LanguageKey.IsExecuteSucceed:
						information.Value = result;
						break;
					case LanguageKey.OutputDateTime:
						// Unlike the other date outputs, this one falls back to the current local
						// time, not null, when no time was made.
						information.Value = time ?? DateTime.Now;
						break;
					case LanguageKey.SourceString:
						// The formatted text goes to the output whose type is SourceString.
						information.Value = timeString;
						break;
					case LanguageKey.OutputTimestamp:
						// Both timestamp outputs fall back to 0 when no time was made.
						information.Value = time?.ToTimestamp(TimestampEnum.Milliseconds) ?? 0;
						break;
					case LanguageKey.ParsedYear:
						information.Value = time?.Year;
						break;
					case LanguageKey.ParsedMonth:
						information.Value = time?.Month;
						break;
					case LanguageKey.ParseDay:
						information.Value = time?.Day;
						break;
					case LanguageKey.ParsedHour:
						information.Value = time?.Hour;
						break;
					case LanguageKey.ParsedMinute:
						information.Value = time?.Minute;
						break;
					case LanguageKey.ParsedSecond:
						information.Value = time?.Second;
						break;
					case LanguageKey.ParsedWeek:
						information.Value = time?.DayOfWeek;
						break;
					case LanguageKey.ParsedNetTimestamp:
						information.Value = time?.ToTimestamp(TimestampEnum.Seconds) ?? 0;
						break;
					case LanguageKey.DayOfYear:
						information.Value = time?.DayOfYear;
						break;
					default:
						break;
				}
			}
		}
	}
}
