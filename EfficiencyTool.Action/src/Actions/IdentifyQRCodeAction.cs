/*
 * Decodes the text of a QR code in an image taken from the step's inputs and writes it to the
 * outputs. The image input is read as a variable name, and the resolved value is converted to
 * bytes. A missing or empty image throws, and decoding is tried up to three times. An image that
 * still gives no text throws, so the outputs are written only after a successful read.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using System;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 识别二维码
    /// </summary>
    public class IdentifyQRCodeAction : ActionBase
    {
        /// <summary>
        /// 执行类型
        /// </summary>
        public override ActionType ActionType { get { return ActionType.IdentifyQRCode; } }
        public override void Excute()
        {
            //输入图片字节组
            byte[] bmpByteForInput = ImageUtil.ToByte(ExpressionUtil.GetValue(InputVariables, LanguageKey.image, Id, VariableValueType.VariableName));
            // A null result and a zero-length array both count as having no image.
            if (bmpByteForInput == null || object.Equals(0, bmpByteForInput.Length))
            {
                throw new Exception(LanguageKey.pleaseCheckImageInput.ToString());
            }
            var text = "";
            // The loop stops at the first read that returns non-empty text, so at most three
            // decode attempts are made.
            for (int i = 0; i < 3; i++)
            {
                text = QRCodeUtil.ReadQRCode(bmpByteForInput);
                if (!string.IsNullOrEmpty(text))
                {
                    break;
                }
            }
            if (string.IsNullOrEmpty(text))
            {
                throw new Exception(LanguageKey.notUQRCode.ToString());
            }
            foreach (var outputVariable in OutputVariables)
            {
                switch (outputVariable.Type)
                {
                    case LanguageKey.operateSucceed:
                        // This always stores true, because an empty text has already thrown above.
                        outputVariable.Value = !string.IsNullOrEmpty(text);
                        break;
                    case LanguageKey.qrCodeData:
                        outputVariable.Value = text;
                        break;
                    default:
                        break;
                }
            }
        }
    }
}
