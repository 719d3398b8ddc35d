/*
 * Renders the QRCodeContent text as a QR code image and publishes the image bytes together with
 * the image's width and height. The code is generated twice. The first bitmap is made only to
 * learn its natural size, and the second, made at the scaled size, supplies the output bytes.
 */
using System;
using System.Windows;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.DataStructures;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 生成二维码功能
    /// </summary>
    public class GenerateQRCodeAction : ActionBase
    {
        /// <summary>
        /// 功能类型标识
        /// </summary>
        public override ActionType ActionType => ActionType.GenerateQRCode;


        /// <summary>
        /// 执行操作
        /// </summary>
        public override void Excute()
        {
            string qrCodeContent = ExpressionUtil.GetValue(InputVariables, LanguageKey.QRCodeContent, Id, VariableValueType.Text, false)?.ToString();

            if (string.IsNullOrEmpty(qrCodeContent))
            {
                // Empty or missing content is rejected outright, whatever the logging setting.
                throw new Exception(LanguageKey.ThereIsNoContentToGenerateTheQRCodeTip.ToString());
            }

            using (System.Drawing.Bitmap qrCode = QRCodeUtil.CreateQRCode(qrCodeContent))
            {
                // The size is tripled and then raised to at least 136 per side. For example, a
                // 25-pixel code becomes 75 and is lifted to 136, while a 57-pixel code becomes 171
                // and stays.
                int width = qrCode.Width * 3;
                int height = qrCode.Height * 3;

                if (width < 136)
                {
                    width = 136;
                }

                if (height < 136)
                {
                    height = 136;
                }

                byte[] byteQrCode = QRCodeUtil.CreateQRCode(qrCodeContent, width, height);

                foreach (VariableInfo output in OutputVariables)
                {
                    // The image goes only to an output typed as ImageByte, while width and height
                    // go to their outputs unconditionally.
                    if (LanguageKey.GenerateQRCodeGraph.Equals(output.Type) && VariableValueType.ImageByte.Equals(output.ValueType))
                    {
                        output.Value = byteQrCode;
                    }

                    if (LanguageKey.QRCodeCodeGraphWidth.Equals(output.Type))
                    {
                        output.Value = width;
                    }

                    if (LanguageKey.QRCodeCodeGraphHeight.Equals(output.Type))
                    {
                        output.Value = height;
                    }
                }
            }
        }
    }
}
