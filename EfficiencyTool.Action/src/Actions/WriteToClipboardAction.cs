/*
 * Reads the value, success message, auto-close flag and data type from the action's input
 * variables, then puts the value on the clipboard as text, as an image, or as a general data
 * object. Whether a write happened is kept in isTopStatus, which drives three later steps in
 * order: an exception when auto-close is on and nothing was written, the IsTopStatus output
 * variables, and finally the success message.
 */
using DynamicExpresso;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Utils;
using System;
using System.Linq;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 写到剪贴板文件
    /// </summary>
    public class WriteToClipboardAction : ActionBase
    {
        public WriteToClipboardAction() { }

        public override ActionType ActionType => ActionType.WriteToClipboard;

        public override void Excute()
        {
            var text = ExpressionUtil.GetValue(InputVariables, LanguageKey.Text, Id);
            var message = ExpressionUtil.GetValue(InputVariables, LanguageKey.SuccessMessage, Id)?.ToString();
            // True only when an AutomaticShutdown variable exists and its value's string equals
            // "True"; a missing variable or a null value gives false.
            var autoClose = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.AutomaticShutdown)?.Value?.ToString().Equals(bool.TrueString) == true;
            bool isTopStatus = false;
            if (text != null)
            {
                // A DataType input variable must exist here, because its Value is read without a
                // null check.
                var dataType = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.DataType).Value.ToEnum<LanguageKey>();
                switch (dataType)
                {
                    case LanguageKey.TextType:
                        ClipboardUtil.SetText(text.ToString());
                        isTopStatus = true;
                        break;
                    case LanguageKey.Picture:
                        var imgByte = ImageUtil.ToByte(text);
                        // Null or empty image bytes leave isTopStatus false, so the auto-close
                        // check below can throw.
                        if (imgByte == null || imgByte.Length == 0)
                            break;
                        ClipboardUtil.SetImage(ImageUtil.ByteToImage(imgByte), 1, 50);
                        isTopStatus = true;
                        break;
                    default:
                        ClipboardUtil.SetDataObject(text, true, 3, 100);
                        isTopStatus = true;
                        break;
                }
            }
            if (autoClose && !isTopStatus)
            {
                throw new Exception("警告！指定的浏览器已经关闭,请检查输入网地址与停留是否需要进行调整");
            }
            // Every output of type IsTopStatus receives the flag; outputs of other types are left
            // unchanged.
            foreach (var output in OutputVariables)
            {
                var outType = output.Type;
                switch (outType)
                {
                    case LanguageKey.IsTopStatus:
                        output.Value = isTopStatus;
                        break;
                }
            }
            // Trimming first means a message made only of whitespace is not shown.
            if (!string.IsNullOrEmpty(message?.Trim()))
            {
                EfficiencyTool.Control.Utils.CommonUtil.ShowSuccess(message);
            }
        }
    }

}
