using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;

namespace EfficiencyTool.Common.Utils
{
    public class ImageUtil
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
        public static byte[] ToByte(Image image)
        {
            using (var ms = new MemoryStream())
            {
                image.Save(ms, ImageFormat.Png);
                return ms.ToArray();
            }
        }

        public static byte[] ReadImageFile(string path)
        {
            return File.Exists(path) ? File.ReadAllBytes(path) : null;
        }

        public static Bitmap ByteToBitmap(byte[] bytes)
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
    }
}
