using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;

namespace EfficiencyTool.Common.Utils
{
    public static class ImageUtil
    {
        /// <summary>
        /// The bytes of an image at a web address or a local path; null when it cannot be read.
        /// </summary>
        public static byte[] ToByte(string url)
        {
            try
            {
                if (url.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                {
                    using (var client = new WebClient())
                    {
                        return client.DownloadData(url);
                    }
                }
                return ReadImageFile(url);
            }
            catch (Exception e)
            {
                LogUtil.Logger.Error(url + "\r\n" + e.Message, e);
                return null;
            }
        }

        /// <summary>
        /// The image as PNG bytes.
        /// </summary>
        public static byte[] ToByte(this Image image, bool dispose = false)
        {
            if (image == null) return null;
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                if (dispose) image.Dispose();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// The bytes of an image value: bytes as they are, an image as PNG, a text as a path, a web
        /// address or Base64; null when it is none of these.
        /// </summary>
        public static byte[] ToByte(this object value)
        {
            switch (value)
            {
                case null:
                    return null;
                case byte[] bytes:
                    return bytes;
                case Image image:
                    return image.ToByte();
            }
            if (value.GetType().Namespace == "System.Windows.Media.Imaging")
            {
                return BitmapSourceToByte(value);
            }
            var text = value.ToString().Trim();
            if (text.Length == 0) return null;
            if (text.StartsWith("http", StringComparison.OrdinalIgnoreCase) || File.Exists(text)) return ToByte(text);
            try
            {
                var comma = text.IndexOf(";base64,", StringComparison.OrdinalIgnoreCase);
                return Convert.FromBase64String(comma >= 0 ? text.Substring(comma + 8) : text);
            }
            catch (FormatException)
            {
                return null;
            }
        }

        public static byte[] ImageToByte(Image image)
        {
            return image.ToByte();
        }

        /// <summary>
        /// The image in the bytes; the stream stays open, as GDI+ needs it for the image's life.
        /// </summary>
        public static Image ByteToImage(this byte[] bytes)
        {
            return Image.FromStream(new MemoryStream(bytes));
        }

        /// <summary>
        /// The image turned clockwise by 90, 180 or 270 degrees, as PNG.
        /// </summary>
        public static byte[] Rotate(byte[] bytes, float angle)
        {
            using (var image = ByteToBitmap(bytes))
            {
                var type = angle == 90f ? RotateFlipType.Rotate90FlipNone
                    : angle == 180f ? RotateFlipType.Rotate180FlipNone
                    : angle == 270f ? RotateFlipType.Rotate270FlipNone : RotateFlipType.RotateNoneFlipNone;
                image.RotateFlip(type);
                return image.ToByte();
            }
        }

        /// <summary>
        /// The image mirrored left to right (horizontal) or top to bottom, as PNG.
        /// </summary>
        public static byte[] Flip(byte[] bytes, bool horizontal)
        {
            using (var image = ByteToBitmap(bytes))
            {
                image.RotateFlip(horizontal ? RotateFlipType.RotateNoneFlipX : RotateFlipType.RotateNoneFlipY);
                return image.ToByte();
            }
        }

        /// <summary>
        /// The image turned upright by its EXIF orientation (tag 0x0112), as PNG.
        /// </summary>
        public static byte[] AutoRotate(byte[] bytes)
        {
            using (var image = ByteToBitmap(bytes))
            using (var original = ByteToImage(bytes))
            {
                var orientation = original.PropertyIdList.Contains(0x0112) ? original.GetPropertyItem(0x0112).Value[0] : 1;
                var types = new[]
                {
                    RotateFlipType.RotateNoneFlipNone, RotateFlipType.RotateNoneFlipNone, RotateFlipType.RotateNoneFlipX,
                    RotateFlipType.Rotate180FlipNone, RotateFlipType.Rotate180FlipX, RotateFlipType.Rotate90FlipX,
                    RotateFlipType.Rotate90FlipNone, RotateFlipType.Rotate270FlipX, RotateFlipType.Rotate270FlipNone
                };
                image.RotateFlip(orientation < types.Length ? types[orientation] : RotateFlipType.RotateNoneFlipNone);
                return image.ToByte();
            }
        }

        /// <summary>
        /// The icon of a variable type (or, for a fixed option, of its id) among the images the
        /// program ships in Resources/Images.
        /// </summary>
        public static string VariableValueTypeToImage(EfficiencyTool.Common.Enums.VariableValueType? valueType, string id)
        {
            var name = valueType?.ToString() ?? id;
            return string.IsNullOrEmpty(name) ? null : $"pack://application:,,,/Resources/Images/{name}.png";
        }

        public static byte[] ReadImageFile(string path)
        {
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public static Bitmap ByteToBitmap(this byte[] bytes)
        {
            // GDI+ reads from the stream for the bitmap's whole life, so the image is copied out.
            using (var ms = new MemoryStream(bytes))
            using (var image = Image.FromStream(ms))
            {
                return new Bitmap(image);
            }
        }

        /// <summary>
        /// The bitmap as a frozen WPF image, so any thread may show it.
        /// </summary>
        public static System.Windows.Media.ImageSource BitmapToImageSource(Bitmap bitmap)
        {
            using (var ms = new MemoryStream())
            {
                bitmap.Save(ms, ImageFormat.Png);
                ms.Position = 0;
                var image = new System.Windows.Media.Imaging.BitmapImage();
                image.BeginInit();
                image.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                image.StreamSource = ms;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }

        /// <summary>
        /// The part of the picture inside the rectangle.
        /// </summary>
        public static System.Windows.Media.Imaging.BitmapSource CutImage(this System.Windows.Media.Imaging.BitmapSource source, System.Windows.Int32Rect rect)
        {
            return new System.Windows.Media.Imaging.CroppedBitmap(source, rect);
        }

        /// <summary>
        /// A WPF picture as PNG; kept apart so the text and byte paths run where WPF is missing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static byte[] BitmapSourceToByte(object value)
        {
            var encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
            encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create((System.Windows.Media.Imaging.BitmapSource)value));
            using (var ms = new MemoryStream())
            {
                encoder.Save(ms);
                return ms.ToArray();
            }
        }
    }
}
