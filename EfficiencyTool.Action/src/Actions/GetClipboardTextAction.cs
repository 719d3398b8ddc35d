/*
 * Reads the clipboard text into the Text output and sets Result to whether that text is non-empty.
 */
using System;
using System.Linq;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 获取剪贴板文本的功能
    /// </summary>
    public class GetClipboardTextAction : ActionBase
    {
        /// <summary>
        /// 功能类型标识
        /// </summary>
        public override ActionType ActionType => ActionType.GetClipboardText;

        /// <summary>
        /// 执行操作
        /// </summary>
        public override void Excute()
        {
            string text = ClipboardUtil.GetText();

            string logical = "True";
            // First is used here, so an EnableLog input must exist or an InvalidOperationException
            // is thrown before any output is set.
            bool isLog = logical.Equals(InputVariables.First(x => LanguageKey.EnableLog.Equals(x.Type)).Value?.ToString());

            if (isLog && string.IsNullOrEmpty(text))
            {
                // In logging mode, empty or null text throws an exception without a message.
                // Otherwise Result is false and Text receives the raw value, which may be null.
                throw new Exception();
            }

            foreach (VariableInfo output in OutputVariables)
            {
                switch (output.Type)
                {
                    case LanguageKey.Result:
                        output.Value = !string.IsNullOrEmpty(text);
                        break;
                    case LanguageKey.Text:
                        output.Value = text;
                        break;
                }
            }
        }
    }
}
