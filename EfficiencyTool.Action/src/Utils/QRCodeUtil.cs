/*
 * Encodes text into QR code images and decodes text from image bytes, using ZXing. All three
 * encoders share the same settings: error correction level H, no ECI segment, and UTF-8 text. They
 * differ only in the requested size and in whether a Bitmap or bytes come back. The byte-returning
 * overloads pass the Bitmap through the ToByte extension, while the Bitmap overload hands the
 * image itself to the caller.
 */
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;
using System.Drawing;
using ZXing;
using ZXing.QrCode;
using ZXing.QrCode.Internal;

namespace EfficiencyTool.Action.Utils
{
    public class QRCodeUtil
    {
        /// <summary>
        /// 生成二维码
        /// </summary>
        public static byte[] CreateQRCode(string asset, int size)
        {
            // Level H lets a code still be read with roughly 30% of it damaged, at the cost of
            // more modules for the same text.
            var options = new QrCodeEncodingOptions
            {
                ErrorCorrection = ErrorCorrectionLevel.H,
                DisableECI = true,
                Width = size,
                Height = size,
                CharacterSet = "UTF-8"
            };
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = options
            };
            return writer.Write(asset).ToByte(false);
        }
        
        /// <summary>
        /// 解析二维码
        /// </summary>
        public static string ReadQRCode(byte[] img)
        {
            // The bitmap is disposed when the block ends, after decoding, so only the decoded text
            // leaves this method.
            using (var bitmap = ImageUtil.ByteToBitmap(img))
            {
                var qrCodeText = new BarcodeReader().Decode(bitmap);
                // Decode returns null when no code is found. The exception message is the enum
                // member's name, not translated text.
                if (qrCodeText == null)
                {
                    throw new System.Exception(LanguageKey.QRCodeNotRecognized.ToString());
                }
                return qrCodeText.Text;
            }
        }
        
        /// <summary>
        /// 生成二维码
        /// </summary>
        public static Bitmap CreateQRCode(string asset)
        {
            // No width or height is set, so ZXing chooses the image size.
            var options = new QrCodeEncodingOptions
            {
                ErrorCorrection = ErrorCorrectionLevel.H,
                DisableECI = true,
                CharacterSet = "UTF-8"
            };
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = options
            };
            // The returned Bitmap is not disposed here; the caller owns it and must dispose it.
            return writer.Write(asset);
        }

        /// <summary>
        /// 生成二维码
        /// </summary>
        public static byte[] CreateQRCode(string asset, int width, int height)
        {
            // Uses the same settings as the square overload, except that width and height can
            // differ.
            var options = new QrCodeEncodingOptions
            {
                ErrorCorrection = ErrorCorrectionLevel.H,
                DisableECI = true,
                Width = width,
                Height = height,
                CharacterSet = "UTF-8"
            };
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = options
            };
            return writer.Write(asset).ToByte(false);
        }
    }
}
