/*
 * Counts the lines, the characters and the characters other than spaces in the String input, and
 * writes each count into the output variable whose Type asks for it. Outputs of any other type are
 * left unchanged.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using Jurassic;
using Jurassic.Library;
using System;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 字数统计
    /// </summary>
    public class WordCountAction : ActionBase
    {
        public override ActionType ActionType => ActionType.WordCounterAction;

        public override void Excute()
        {

            string inputStr = ExpressionUtil
                .GetValue(InputVariables, LanguageKey.String, Id)?.ToString();

            // A null or empty input returns at once, so no output, including the line count, is
            // set.
            if (string.IsNullOrEmpty(inputStr))
            {
                return;
            }

            foreach (var item in OutputVariables)
            {
                switch (item.Type)
                {
                    //行数
                    case LanguageKey.LineNumber:
                        // Counts "\r\n", '\r' and '\n' separators, so "a\r\nb" and "a\nb" both give 2.
                        item.Value = inputStr.ToRows().Count;
                        break;
                    //字符数（包含空格
                    case LanguageKey.NumberOfChar:
                        // Length counts UTF-16 code units, so a character made of a surrogate pair
                        // counts as 2.
                        item.Value = inputStr.Length;
                        break;
                    //字符数（不含空格
                    case LanguageKey.ExceptBlankNo:
                        // Only the ASCII space is removed, so tabs and line breaks are still
                        // counted: "a b\tc" gives 4.
                        item.Value = inputStr.Replace(" ", "").Length;
                        break;
                }
            }
        }
    }
}
