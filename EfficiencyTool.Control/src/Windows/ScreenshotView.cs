using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Utils;
using Brushes = System.Windows.Media.Brushes;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;

namespace EfficiencyTool.Control.Windows
{
    /// <summary>
    /// A full-screen window over a picture of all screens, taken when it is made. In SelectRegion
    /// the user drags a region, which becomes Image (PNG), ScreenshotArea (screen pixels) and, when
    /// asked, a file; in BarColoring a click picks the colour under the mouse. Escape or the right
    /// button cancels, leaving Image and Color null. Positions on the view are in device-independent
    /// units; the picture is in pixels.
    /// </summary>
    public class ScreenshotView : Window
    {
        private readonly ScreenshotType _screenshotType;
        private readonly bool _isSave;
        private readonly string _filePath;
        private readonly System.Drawing.Rectangle _screen;
        private readonly double _scale;
        private readonly Canvas _canvas = new Canvas();
        private readonly Rectangle _selection = new Rectangle
        {
            Stroke = Brushes.DodgerBlue,
            StrokeThickness = 1,
            Fill = new SolidColorBrush(System.Windows.Media.Color.FromArgb(40, 30, 144, 255)),
            Visibility = Visibility.Collapsed,
        };
        private readonly TextBlock _colorText = new TextBlock { Background = Brushes.White, Padding = new Thickness(4, 2, 4, 2) };
        private Point? _start;

        /// <summary>
        /// Whether a screenshot view is open.
        /// </summary>
        public static bool IsScreenshot { get; private set; }

        /// <summary>
        /// The picture of all screens.
        /// </summary>
        public Bitmap Bmp { get; }

        /// <summary>
        /// The picture of all screens, for WPF.
        /// </summary>
        public BitmapSource bit;

        /// <summary>
        /// The region taken, as PNG bytes.
        /// </summary>
        public byte[] Image { get; private set; }

        /// <summary>
        /// The region taken, in screen pixels.
        /// </summary>
        public System.Drawing.Rectangle ScreenshotArea { get; private set; }

        /// <summary>
        /// The colour picked, as #RRGGBB.
        /// </summary>
        public string Color { get; private set; }

        /// <param name="screenshotType">SelectRegion or BarColoring; the other kinds use the picture only.</param>
        /// <param name="isSave">Whether the region taken is also saved to filePath.</param>
        public ScreenshotView(ScreenshotType screenshotType, bool isSave = false, string filePath = null)
        {
            _screenshotType = screenshotType;
            _isSave = isSave;
            _filePath = filePath;
            _screen = System.Windows.Forms.SystemInformation.VirtualScreen;
            Bmp = new Bitmap(_screen.Width, _screen.Height);
            using (var graphics = Graphics.FromImage(Bmp))
            {
                graphics.CopyFromScreen(_screen.Left, _screen.Top, 0, 0, _screen.Size);
            }
            using (var graphics = Graphics.FromHwnd(IntPtr.Zero))
            {
                _scale = graphics.DpiX / 96d;
            }
            bit = (BitmapSource)ImageUtil.BitmapToImageSource(Bmp);

            WindowStyle = WindowStyle.None;
            ResizeMode = ResizeMode.NoResize;
            ShowInTaskbar = false;
            Topmost = true;
            Cursor = Cursors.Cross;
            WindowStartupLocation = WindowStartupLocation.Manual;
            Left = _screen.Left / _scale;
            Top = _screen.Top / _scale;
            Width = _screen.Width / _scale;
            Height = _screen.Height / _scale;
            _canvas.Background = new ImageBrush(bit);
            _canvas.Children.Add(_selection);
            if (_screenshotType == ScreenshotType.BarColoring)
            {
                _canvas.Children.Add(_colorText);
            }
            Content = _canvas;
            Loaded += (s, e) => IsScreenshot = true;
            Closed += (s, e) => IsScreenshot = false;
        }

        /// <summary>
        /// A region of the view: x and y from its top-left corner, all in view units.
        /// </summary>
        public Int32Rect GetInt32Rect(double width, double height, double x, double y)
        {
            return new Int32Rect((int)Math.Round(x), (int)Math.Round(y), (int)Math.Round(Math.Max(width, 0)), (int)Math.Round(Math.Max(height, 0)));
        }

        /// <summary>
        /// A region in view units as pixels of the picture, cut to the picture.
        /// </summary>
        public Int32Rect UpdateDpi(Int32Rect rect)
        {
            var x = Clamp((int)Math.Round(rect.X * _scale), Bmp.Width);
            var y = Clamp((int)Math.Round(rect.Y * _scale), Bmp.Height);
            var right = Clamp((int)Math.Round((rect.X + rect.Width) * _scale), Bmp.Width);
            var bottom = Clamp((int)Math.Round((rect.Y + rect.Height) * _scale), Bmp.Height);
            return new Int32Rect(x, y, right - x, bottom - y);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }

        protected override void OnMouseRightButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseRightButtonUp(e);
            Close();
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            if (_screenshotType == ScreenshotType.BarColoring)
            {
                Color = ColorAt(e.GetPosition(_canvas));
                Close();
                return;
            }
            _start = e.GetPosition(_canvas);
            CaptureMouse();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var point = e.GetPosition(_canvas);
            if (_screenshotType == ScreenshotType.BarColoring)
            {
                _colorText.Text = ColorAt(point);
                Canvas.SetLeft(_colorText, point.X + 16);
                Canvas.SetTop(_colorText, point.Y + 16);
            }
            else if (_start.HasValue)
            {
                var rect = new Rect(_start.Value, point);
                Canvas.SetLeft(_selection, rect.X);
                Canvas.SetTop(_selection, rect.Y);
                _selection.Width = rect.Width;
                _selection.Height = rect.Height;
                _selection.Visibility = Visibility.Visible;
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (!_start.HasValue)
            {
                return;
            }
            ReleaseMouseCapture();
            var rect = new Rect(_start.Value, e.GetPosition(_canvas));
            _start = null;
            var pixels = UpdateDpi(GetInt32Rect(rect.Width, rect.Height, rect.X, rect.Y));
            if (pixels.Width == 0 || pixels.Height == 0)
            {
                _selection.Visibility = Visibility.Collapsed;
                return;
            }
            Snap(pixels);
            Close();
        }

        private void Snap(Int32Rect pixels)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(new CroppedBitmap(bit, pixels)));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                Image = stream.ToArray();
            }
            ScreenshotArea = new System.Drawing.Rectangle(_screen.Left + pixels.X, _screen.Top + pixels.Y, pixels.Width, pixels.Height);
            if (_isSave && !string.IsNullOrEmpty(_filePath))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_filePath)));
                File.WriteAllBytes(_filePath, Image);
            }
        }

        private string ColorAt(Point point)
        {
            var x = Clamp((int)(point.X * _scale), Bmp.Width - 1);
            var y = Clamp((int)(point.Y * _scale), Bmp.Height - 1);
            var color = Bmp.GetPixel(x, y);
            return $"#{color.R:X2}{color.G:X2}{color.B:X2}";
        }

        private static int Clamp(int value, int max)
        {
            return Math.Max(0, Math.Min(value, max));
        }
    }
}
