using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using EfficiencyTool.Common.Utils;
using ImageProcessor.Imaging.Filters.Photo;

namespace EfficiencyTool.Action.Utils
{
    /// <summary>
    /// Image bytes changed as a whole: results are PNG bytes.
    /// </summary>
    public static class ImageExtend
    {
        /// <summary>
        /// The image with the colour matrix applied (grey scale, invert ...).
        /// </summary>
        public static byte[] Brightness(this byte[] image, IMatrixFilter filter)
        {
            using (var source = image.ByteToBitmap())
            using (var result = new Bitmap(source.Width, source.Height))
            using (var g = Graphics.FromImage(result))
            {
                var attributes = new ImageAttributes();
                attributes.SetColorMatrix(filter.Matrix);
                g.DrawImage(source, new Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
                return result.ToByte();
            }
        }

        public static byte[] UpdateSize(this byte[] image, Size size)
        {
            using (var source = image.ByteToBitmap())
            using (var result = new Bitmap(source, size))
            {
                return result.ToByte();
            }
        }

        public static byte[] Copy(this byte[] image)
        {
            return (byte[])image.Clone();
        }

        /// <summary>
        /// Saves the image as path\fileName.ico: an icon holding the image as PNG (at most
        /// 256 pixels a side).
        /// </summary>
        public static void SaveIco(this byte[] image, string fileName, string path)
        {
            byte[] png;
            int width, height;
            using (var source = image.ByteToBitmap())
            {
                width = System.Math.Min(256, source.Width);
                height = System.Math.Min(256, source.Height);
                using (var scaled = new Bitmap(source, width, height))
                {
                    png = scaled.ToByte();
                }
            }
            Directory.CreateDirectory(path);
            var name = fileName.EndsWith(".ico") ? fileName : fileName + ".ico";
            using (var writer = new BinaryWriter(File.Create(Path.Combine(path, name))))
            {
                writer.Write((short)0);
                writer.Write((short)1);
                writer.Write((short)1);
                writer.Write((byte)(width % 256));
                writer.Write((byte)(height % 256));
                writer.Write((byte)0);
                writer.Write((byte)0);
                writer.Write((short)1);
                writer.Write((short)32);
                writer.Write(png.Length);
                writer.Write(22);
                writer.Write(png);
            }
        }
    }
}
