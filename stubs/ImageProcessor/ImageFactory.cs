// Stand-in for the ImageProcessor library (not served by NuGet here): ImageFactory with the
// operations this project calls, worked with System.Drawing.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ImageProcessor.Imaging;
using ImageProcessor.Imaging.Filters.EdgeDetection;
using ImageProcessor.Imaging.Filters.Photo;
using ImageProcessor.Imaging.Formats;
using ImageProcessor.Imaging.MetaData;

namespace ImageProcessor
{
    /// <summary>
    /// Holds one image; each call changes it and returns the factory, so calls chain.
    /// </summary>
    public class ImageFactory : IDisposable
    {
        private byte[] _original;
        private int _quality = 90;

        /// <summary>
        /// preserveExifData is ignored here; ImageProcessor keeps the EXIF data on save when it is
        /// true.
        /// </summary>
        public ImageFactory(bool preserveExifData = false)
        {
        }

        public Bitmap Image { get; private set; }

        /// <summary>
        /// Load never detects the loaded image's format, so output stays PNG until Format is
        /// called; ImageProcessor takes the format from the loaded bytes.
        /// </summary>
        public ISupportedImageFormat CurrentImageFormat { get; private set; } = new PngFormat();

        public ImageFactory Load(byte[] bytes)
        {
            _original = bytes;
            using (var ms = new MemoryStream(bytes))
            using (var image = System.Drawing.Image.FromStream(ms))
            {
                Replace(new Bitmap(image));
            }
            return this;
        }

        public ImageFactory Reset() => _original == null ? this : Load(_original);

        public ImageFactory Save(Stream stream)
        {
            if (CurrentImageFormat is JpegFormat)
            {
                var codec = ImageCodecInfo.GetImageEncoders().First(x => x.FormatID == ImageFormat.Jpeg.Guid);
                var parameters = new EncoderParameters(1) { Param = { [0] = new EncoderParameter(Encoder.Quality, (long)_quality) } };
                Image.Save(stream, codec, parameters);
            }
            else
            {
                Image.Save(stream, CurrentImageFormat.ImageFormat);
            }
            return this;
        }

        public ImageFactory Save(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            using (var file = File.Create(path))
            {
                return Save(file);
            }
        }

        public ImageFactory Format(ISupportedImageFormat format)
        {
            CurrentImageFormat = format;
            return this;
        }

        public ImageFactory Quality(int percentage)
        {
            _quality = Math.Max(0, Math.Min(100, percentage));
            return this;
        }

        public ImageFactory Resolution(int horizontal, int vertical, PropertyTagResolutionUnit unit = PropertyTagResolutionUnit.Inch)
        {
            var factor = unit == PropertyTagResolutionUnit.Cm ? 2.54f : 1f;
            Image.SetResolution(horizontal * factor, vertical * factor);
            return this;
        }

        public ImageFactory Alpha(int percentage) => Matrix(new ColorMatrix { Matrix33 = Clamp(percentage, 0, 100) / 100f });

        public ImageFactory Brightness(int percentage)
        {
            var t = Clamp(percentage, -100, 100) / 100f;
            return Matrix(new ColorMatrix { Matrix40 = t, Matrix41 = t, Matrix42 = t });
        }

        public ImageFactory Contrast(int percentage)
        {
            var c = (100 + Clamp(percentage, -100, 100)) / 100f;
            var t = (1 - c) / 2;
            return Matrix(new ColorMatrix { Matrix00 = c, Matrix11 = c, Matrix22 = c, Matrix40 = t, Matrix41 = t, Matrix42 = t });
        }

        public ImageFactory Saturation(int percentage)
        {
            var s = (100 + Clamp(percentage, -100, 100)) / 100f;
            float r = .3086f * (1 - s), g = .6094f * (1 - s), b = .082f * (1 - s);
            return Matrix(new ColorMatrix(new[]
            {
                new[] { r + s, r, r, 0, 0 }, new[] { g, g + s, g, 0, 0 }, new[] { b, b, b + s, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 }, new float[] { 0, 0, 0, 0, 1 }
            }));
        }

        public ImageFactory Filter(IMatrixFilter filter) => Matrix(filter.Matrix);

        public ImageFactory Tint(Color color) => Matrix(new ColorMatrix
        {
            Matrix00 = color.R / 255f, Matrix11 = color.G / 255f, Matrix22 = color.B / 255f
        });

        public ImageFactory Gamma(float value)
        {
            var attributes = new ImageAttributes();
            attributes.SetGamma(value);
            return Draw(attributes);
        }

        public ImageFactory BackgroundColor(Color color)
        {
            var result = new Bitmap(Image.Width, Image.Height);
            using (var g = Graphics.FromImage(result))
            {
                g.Clear(color);
                g.DrawImage(Image, 0, 0, Image.Width, Image.Height);
            }
            return Replace(result);
        }

        public ImageFactory AutoRotate()
        {
            if (!Image.PropertyIdList.Contains(0x0112)) return this;
            var types = new[]
            {
                RotateFlipType.RotateNoneFlipNone, RotateFlipType.RotateNoneFlipNone, RotateFlipType.RotateNoneFlipX,
                RotateFlipType.Rotate180FlipNone, RotateFlipType.Rotate180FlipX, RotateFlipType.Rotate90FlipX,
                RotateFlipType.Rotate90FlipNone, RotateFlipType.Rotate270FlipX, RotateFlipType.Rotate270FlipNone
            };
            var orientation = Image.GetPropertyItem(0x0112).Value[0];
            Image.RotateFlip(orientation < types.Length ? types[orientation] : RotateFlipType.RotateNoneFlipNone);
            return this;
        }

        public ImageFactory Flip(bool flipVertically = false, bool flipBoth = false)
        {
            Image.RotateFlip(flipBoth ? RotateFlipType.RotateNoneFlipXY : flipVertically ? RotateFlipType.RotateNoneFlipY : RotateFlipType.RotateNoneFlipX);
            return this;
        }

        public ImageFactory Rotate(float degrees)
        {
            var radians = degrees * Math.PI / 180;
            var cos = Math.Abs(Math.Cos(radians));
            var sin = Math.Abs(Math.Sin(radians));
            var width = (int)Math.Round(Image.Width * cos + Image.Height * sin);
            var height = (int)Math.Round(Image.Width * sin + Image.Height * cos);
            var result = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            using (var g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.TranslateTransform(width / 2f, height / 2f);
                g.RotateTransform(degrees);
                g.DrawImage(Image, -Image.Width / 2f, -Image.Height / 2f, Image.Width, Image.Height);
            }
            return Replace(result);
        }

        public ImageFactory Crop(Rectangle rectangle)
        {
            rectangle.Intersect(new Rectangle(0, 0, Image.Width, Image.Height));
            return rectangle.Width <= 0 || rectangle.Height <= 0 ? this : Replace(Image.Clone(rectangle, PixelFormat.Format32bppArgb));
        }

        /// <summary>
        /// A size with one side 0 keeps the proportions.
        /// </summary>
        public ImageFactory Resize(Size size) => Resize(new ResizeLayer(size, ResizeMode.Stretch));

        public ImageFactory Resize(ResizeLayer layer)
        {
            int width = layer.Size.Width, height = layer.Size.Height;
            if (width <= 0 && height <= 0) return this;
            if (width <= 0) width = Image.Width * height / Image.Height;
            if (height <= 0) height = Image.Height * width / Image.Width;
            var scaleX = (double)width / Image.Width;
            var scaleY = (double)height / Image.Height;
            switch (layer.ResizeMode)
            {
                case ResizeMode.Stretch:
                    return Redraw(width, height, new Rectangle(0, 0, width, height));
                case ResizeMode.Max:
                case ResizeMode.Min:
                    var fit = layer.ResizeMode == ResizeMode.Max ? Math.Min(scaleX, scaleY) : Math.Max(scaleX, scaleY);
                    if (layer.ResizeMode == ResizeMode.Min && fit > 1) return this;
                    var w = (int)Math.Round(Image.Width * fit);
                    var h = (int)Math.Round(Image.Height * fit);
                    return Redraw(w, h, new Rectangle(0, 0, w, h));
                default:
                    var scale = layer.ResizeMode == ResizeMode.Crop ? Math.Max(scaleX, scaleY) : Math.Min(scaleX, scaleY);
                    var drawn = new Size((int)Math.Round(Image.Width * scale), (int)Math.Round(Image.Height * scale));
                    return Redraw(width, height, new Rectangle(Anchor(layer.AnchorPosition, new Size(width, height), drawn), drawn));
            }
        }

        public ImageFactory Constrain(Size size)
        {
            if (Image.Width <= size.Width && Image.Height <= size.Height) return this;
            return Resize(new ResizeLayer(size, ResizeMode.Max));
        }

        public ImageFactory BitDepth(int bitDepth)
        {
            var levels = 1 << Math.Max(1, Math.Min(8, bitDepth / 3));
            var step = 255.0 / (levels - 1);
            return PerPixel(c => Color.FromArgb(c.A, Level(c.R), Level(c.G), Level(c.B)));
            int Level(int v) => (int)(Math.Round(v / step) * step);
        }

        public ImageFactory ReplaceColor(Color target, Color replacement, int fuzziness = 0)
        {
            return PerPixel(c => Math.Abs(c.R - target.R) <= fuzziness && Math.Abs(c.G - target.G) <= fuzziness && Math.Abs(c.B - target.B) <= fuzziness
                ? Color.FromArgb(c.A, replacement) : c);
        }

        /// <summary>
        /// Rotates the hue by the degrees, or sets it to them.
        /// </summary>
        public ImageFactory Hue(int degrees, bool rotate = false)
        {
            return PerPixel(c =>
            {
                var hue = rotate ? (c.GetHue() + degrees) % 360 : degrees % 360;
                return FromHsl(c.A, hue, c.GetSaturation(), c.GetBrightness());
            });
        }

        public ImageFactory Pixelate(int size)
        {
            if (size <= 1) return this;
            var source = new Bitmap(Image);
            using (var g = Graphics.FromImage(Image))
            {
                for (var y = 0; y < source.Height; y += size)
                {
                    for (var x = 0; x < source.Width; x += size)
                    {
                        using (var brush = new SolidBrush(source.GetPixel(Math.Min(x + size / 2, source.Width - 1), Math.Min(y + size / 2, source.Height - 1))))
                        {
                            g.FillRectangle(brush, x, y, size, size);
                        }
                    }
                }
            }
            source.Dispose();
            return this;
        }

        public ImageFactory GaussianBlur(int size) => Convolve(Gaussian(Math.Max(1, size)), false);

        public ImageFactory GaussianSharpen(int size)
        {
            var blurred = Gaussian(Math.Max(1, size));
            var n = blurred.GetLength(0);
            var kernel = new double[n, n];
            for (var y = 0; y < n; y++)
            {
                for (var x = 0; x < n; x++)
                {
                    kernel[y, x] = -blurred[y, x];
                }
            }
            kernel[n / 2, n / 2] += 2;
            return Convolve(kernel, false);
        }

        public ImageFactory DetectEdges(IEdgeFilter filter, bool greyscale = true)
        {
            if (greyscale) Filter(MatrixFilters.GreyScale);
            var horizontal = Gradient(filter.HorizontalGradientOperator);
            if (filter is I2DEdgeFilter twoD)
            {
                var vertical = Gradient(twoD.VerticalGradientOperator);
                for (var i = 0; i < horizontal.Length; i++)
                {
                    horizontal[i] = Math.Sqrt(horizontal[i] * horizontal[i] + vertical[i] * vertical[i]);
                }
            }
            var width = Image.Width;
            var result = new Bitmap(width, Image.Height);
            for (var i = 0; i < horizontal.Length; i++)
            {
                var v = (int)Math.Min(255, Math.Abs(horizontal[i]));
                result.SetPixel(i % width, i / width, Color.FromArgb(255, v, v, v));
            }
            return Replace(result);
        }

        /// <summary>
        /// Crops to the box holding every pixel whose edge strength passes the threshold.
        /// </summary>
        public ImageFactory EntropyCrop(byte threshold = 128)
        {
            var strength = Gradient(new SobelEdgeFilter().HorizontalGradientOperator);
            int width = Image.Width, left = width, top = Image.Height, right = -1, bottom = -1;
            for (var i = 0; i < strength.Length; i++)
            {
                if (Math.Abs(strength[i]) < threshold) continue;
                left = Math.Min(left, i % width);
                right = Math.Max(right, i % width);
                top = Math.Min(top, i / width);
                bottom = Math.Max(bottom, i / width);
            }
            return right < 0 ? this : Crop(new Rectangle(left, top, right - left + 1, bottom - top + 1));
        }

        /// <summary>
        /// The mask's brightness becomes the image's transparency (black hides).
        /// </summary>
        public ImageFactory Mask(Image mask, Point? point = null)
        {
            using (var maskBitmap = new Bitmap(mask))
            {
                var offset = point ?? Point.Empty;
                var result = new Bitmap(Image.Width, Image.Height);
                for (var y = 0; y < Image.Height; y++)
                {
                    for (var x = 0; x < Image.Width; x++)
                    {
                        int mx = x - offset.X, my = y - offset.Y;
                        var alpha = mx >= 0 && my >= 0 && mx < maskBitmap.Width && my < maskBitmap.Height
                            ? (int)(maskBitmap.GetPixel(mx, my).GetBrightness() * 255) : 0;
                        var c = Image.GetPixel(x, y);
                        result.SetPixel(x, y, Color.FromArgb(Math.Min(c.A, alpha), c));
                    }
                }
                return Replace(result);
            }
        }

        public ImageFactory Mask(Image mask, Point point) => Mask(mask, (Point?)point);

        public ImageFactory Overlay(ImageLayer layer)
        {
            var size = layer.Size.IsEmpty ? layer.Image.Size : layer.Size;
            var position = layer.Position ?? new Point((Image.Width - size.Width) / 2, (Image.Height - size.Height) / 2);
            var attributes = new ImageAttributes();
            attributes.SetColorMatrix(new ColorMatrix { Matrix33 = Clamp(layer.Opacity, 0, 100) / 100f });
            using (var g = Graphics.FromImage(Image))
            {
                g.DrawImage(layer.Image, new Rectangle(position, size), 0, 0, layer.Image.Width, layer.Image.Height, GraphicsUnit.Pixel, attributes);
            }
            return this;
        }

        public ImageFactory RoundedCorners(int radius) => RoundedCorners(new RoundedCornerLayer(radius));

        public ImageFactory RoundedCorners(RoundedCornerLayer layer)
        {
            var d = Math.Max(1, layer.Radius * 2);
            var path = new GraphicsPath();
            int w = Image.Width, h = Image.Height;
            if (layer.TopLeft) path.AddArc(0, 0, d, d, 180, 90); else path.AddLine(0, 0, 0, 0);
            if (layer.TopRight) path.AddArc(w - d, 0, d, d, 270, 90); else path.AddLine(w, 0, w, 0);
            if (layer.BottomRight) path.AddArc(w - d, h - d, d, d, 0, 90); else path.AddLine(w, h, w, h);
            if (layer.BottomLeft) path.AddArc(0, h - d, d, d, 90, 90); else path.AddLine(0, h, 0, h);
            path.CloseFigure();
            var result = new Bitmap(w, h);
            using (var g = Graphics.FromImage(result))
            using (var brush = new TextureBrush(Image))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillPath(brush, path);
            }
            return Replace(result);
        }

        public ImageFactory Vignette(Color? color = null)
        {
            using (var g = Graphics.FromImage(Image))
            using (var path = new GraphicsPath())
            {
                path.AddEllipse(-Image.Width / 4f, -Image.Height / 4f, Image.Width * 1.5f, Image.Height * 1.5f);
                using (var brush = new PathGradientBrush(path))
                {
                    brush.CenterColor = Color.Transparent;
                    brush.SurroundColors = new[] { color ?? Color.Black };
                    g.FillRectangle(brush, 0, 0, Image.Width, Image.Height);
                }
            }
            return this;
        }

        public ImageFactory Watermark(TextLayer layer)
        {
            using (var g = Graphics.FromImage(Image))
            using (var font = new Font(layer.FontFamily, layer.FontSize, layer.Style, GraphicsUnit.Pixel))
            {
                var format = new StringFormat();
                if (layer.Vertical) format.FormatFlags |= StringFormatFlags.DirectionVertical;
                if (layer.RightToLeft) format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                var measured = g.MeasureString(layer.Text ?? "", font, Image.Width, format);
                var position = layer.Position ?? new Point((int)((Image.Width - measured.Width) / 2), (int)((Image.Height - measured.Height) / 2));
                var alpha = Clamp(layer.Opacity, 0, 100) * 255 / 100;
                if (layer.DropShadow)
                {
                    using (var shadow = new SolidBrush(Color.FromArgb(alpha / 2, Color.Black)))
                    {
                        g.DrawString(layer.Text, font, shadow, position.X + 2, position.Y + 2, format);
                    }
                }
                using (var brush = new SolidBrush(Color.FromArgb(alpha, layer.FontColor)))
                {
                    g.DrawString(layer.Text, font, brush, position.X, position.Y, format);
                }
            }
            return this;
        }

        public void Dispose()
        {
            Image?.Dispose();
        }

        private ImageFactory Replace(Bitmap image)
        {
            if (!ReferenceEquals(image, Image)) Image?.Dispose();
            Image = image;
            return this;
        }

        private ImageFactory Matrix(ColorMatrix matrix)
        {
            var attributes = new ImageAttributes();
            attributes.SetColorMatrix(matrix);
            return Draw(attributes);
        }

        private ImageFactory Draw(ImageAttributes attributes)
        {
            var result = new Bitmap(Image.Width, Image.Height, PixelFormat.Format32bppArgb);
            using (var g = Graphics.FromImage(result))
            {
                g.DrawImage(Image, new Rectangle(0, 0, Image.Width, Image.Height), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, attributes);
            }
            return Replace(result);
        }

        private ImageFactory Redraw(int width, int height, Rectangle target)
        {
            var result = new Bitmap(Math.Max(1, width), Math.Max(1, height));
            using (var g = Graphics.FromImage(result))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.DrawImage(Image, target);
            }
            return Replace(result);
        }

        private ImageFactory PerPixel(Func<Color, Color> change)
        {
            for (var y = 0; y < Image.Height; y++)
            {
                for (var x = 0; x < Image.Width; x++)
                {
                    Image.SetPixel(x, y, change(Image.GetPixel(x, y)));
                }
            }
            return this;
        }

        private ImageFactory Convolve(double[,] kernel, bool greyscale)
        {
            var source = new Bitmap(Image);
            int n = kernel.GetLength(0), half = n / 2;
            for (var y = 0; y < source.Height; y++)
            {
                for (var x = 0; x < source.Width; x++)
                {
                    double r = 0, g = 0, b = 0;
                    for (var ky = 0; ky < n; ky++)
                    {
                        for (var kx = 0; kx < n; kx++)
                        {
                            var c = source.GetPixel(Clamp(x + kx - half, 0, source.Width - 1), Clamp(y + ky - half, 0, source.Height - 1));
                            r += c.R * kernel[ky, kx];
                            g += c.G * kernel[ky, kx];
                            b += c.B * kernel[ky, kx];
                        }
                    }
                    Image.SetPixel(x, y, Color.FromArgb(source.GetPixel(x, y).A, Byte(r), Byte(g), Byte(b)));
                }
            }
            source.Dispose();
            return this;
        }

        /// <summary>
        /// The kernel applied to the brightness of each pixel.
        /// </summary>
        private double[] Gradient(double[,] kernel)
        {
            int rows = kernel.GetLength(0), columns = kernel.GetLength(1), width = Image.Width, height = Image.Height;
            var result = new double[width * height];
            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    double sum = 0;
                    for (var ky = 0; ky < rows; ky++)
                    {
                        for (var kx = 0; kx < columns; kx++)
                        {
                            var c = Image.GetPixel(Clamp(x + kx - columns / 2, 0, width - 1), Clamp(y + ky - rows / 2, 0, height - 1));
                            sum += (c.R + c.G + c.B) / 3.0 * kernel[ky, kx];
                        }
                    }
                    result[y * width + x] = sum;
                }
            }
            return result;
        }

        private static double[,] Gaussian(int size)
        {
            var n = size * 2 + 1;
            var sigma = Math.Max(1.0, size / 2.0);
            var kernel = new double[n, n];
            double total = 0;
            for (var y = 0; y < n; y++)
            {
                for (var x = 0; x < n; x++)
                {
                    total += kernel[y, x] = Math.Exp(-((x - size) * (x - size) + (y - size) * (y - size)) / (2 * sigma * sigma));
                }
            }
            for (var y = 0; y < n; y++)
            {
                for (var x = 0; x < n; x++)
                {
                    kernel[y, x] /= total;
                }
            }
            return kernel;
        }

        private static Point Anchor(AnchorPosition anchor, Size canvas, Size drawn)
        {
            int dx = canvas.Width - drawn.Width, dy = canvas.Height - drawn.Height;
            switch (anchor)
            {
                case AnchorPosition.Top: return new Point(dx / 2, 0);
                case AnchorPosition.Bottom: return new Point(dx / 2, dy);
                case AnchorPosition.Left: return new Point(0, dy / 2);
                case AnchorPosition.Right: return new Point(dx, dy / 2);
                case AnchorPosition.TopLeft: return Point.Empty;
                case AnchorPosition.TopRight: return new Point(dx, 0);
                case AnchorPosition.BottomRight: return new Point(dx, dy);
                case AnchorPosition.BottomLeft: return new Point(0, dy);
                default: return new Point(dx / 2, dy / 2);
            }
        }

        private static Color FromHsl(int alpha, float hue, float saturation, float lightness)
        {
            double q = lightness < .5 ? lightness * (1 + saturation) : lightness + saturation - lightness * saturation;
            double p = 2 * lightness - q;
            double h = hue / 360;
            int Channel(double t)
            {
                t = t < 0 ? t + 1 : t > 1 ? t - 1 : t;
                var v = t < 1 / 6.0 ? p + (q - p) * 6 * t : t < .5 ? q : t < 2 / 3.0 ? p + (q - p) * (2 / 3.0 - t) * 6 : p;
                return Byte(v * 255);
            }
            return Color.FromArgb(alpha, Channel(h + 1 / 3.0), Channel(h), Channel(h - 1 / 3.0));
        }

        private static int Byte(double value) => (int)Math.Max(0, Math.Min(255, Math.Round(value)));

        private static int Clamp(int value, int min, int max) => Math.Max(min, Math.Min(max, value));
    }
}
