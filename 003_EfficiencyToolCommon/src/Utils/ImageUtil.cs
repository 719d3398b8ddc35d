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
    }
}
