// Stand-in for the ImageProcessor library (not served by NuGet here): the layers, filters and
// formats this project uses, worked with System.Drawing.
using System.Drawing;
using System.Drawing.Imaging;

namespace ImageProcessor.Imaging
{
    public enum ResizeMode
    {
        Pad,
        BoxPad,
        Crop,
        Min,
        Max,
        Stretch
    }

    public enum AnchorPosition
    {
        Center,
        Top,
        Bottom,
        Left,
        Right,
        TopLeft,
        TopRight,
        BottomRight,
        BottomLeft
    }

    public class ResizeLayer
    {
        public ResizeLayer(Size size, ResizeMode resizeMode = ResizeMode.Pad, AnchorPosition anchorPosition = AnchorPosition.Center, bool upscale = true)
        {
            Size = size;
            ResizeMode = resizeMode;
            AnchorPosition = anchorPosition;
            Upscale = upscale;
        }

        public Size Size { get; set; }

        public ResizeMode ResizeMode { get; set; }

        public AnchorPosition AnchorPosition { get; set; }

        public bool Upscale { get; set; }
    }

    public class ImageLayer
    {
        public Image Image { get; set; }

        public Size Size { get; set; }

        /// <summary>
        /// Percent, 0 to 100.
        /// </summary>
        public int Opacity { get; set; } = 100;

        public Point? Position { get; set; }
    }

    public class TextLayer
    {
        public string Text { get; set; }

        public Color FontColor { get; set; } = Color.Black;

        public FontFamily FontFamily { get; set; } = FontFamily.GenericSansSerif;

        public int FontSize { get; set; } = 48;

        public FontStyle Style { get; set; } = FontStyle.Bold;

        public int Opacity { get; set; } = 100;

        public Point? Position { get; set; }

        public bool DropShadow { get; set; }

        public bool Vertical { get; set; }

        public bool RightToLeft { get; set; }
    }

    public class RoundedCornerLayer
    {
        public RoundedCornerLayer(int radius, bool topLeft = true, bool topRight = true, bool bottomRight = true, bool bottomLeft = true)
        {
            Radius = radius;
            TopLeft = topLeft;
            TopRight = topRight;
            BottomRight = bottomRight;
            BottomLeft = bottomLeft;
        }

        public int Radius { get; set; }

        public bool TopLeft { get; set; }

        public bool TopRight { get; set; }

        public bool BottomRight { get; set; }

        public bool BottomLeft { get; set; }
    }
}

namespace ImageProcessor.Imaging.MetaData
{
    public enum PropertyTagResolutionUnit : short
    {
        Inch = 2,
        Cm = 3
    }
}

namespace ImageProcessor.Imaging.Formats
{
    /// <summary>
    /// Only the System.Drawing format is given here; the library's formats also load, save and
    /// apply processors.
    /// </summary>
    public interface ISupportedImageFormat
    {
        ImageFormat ImageFormat { get; }
    }

    public class BitmapFormat : ISupportedImageFormat
    {
        public ImageFormat ImageFormat => ImageFormat.Bmp;
    }

    public class JpegFormat : ISupportedImageFormat
    {
        public ImageFormat ImageFormat => ImageFormat.Jpeg;
    }

    public class GifFormat : ISupportedImageFormat
    {
        public ImageFormat ImageFormat => ImageFormat.Gif;
    }

    public class PngFormat : ISupportedImageFormat
    {
        public ImageFormat ImageFormat => ImageFormat.Png;
    }

    public class TiffFormat : ISupportedImageFormat
    {
        public ImageFormat ImageFormat => ImageFormat.Tiff;
    }
}

namespace ImageProcessor.Imaging.Filters.Photo
{
    /// <summary>
    /// Only the matrix is given here; the library's matrix filter also has TransformImage, which
    /// applies it to an image.
    /// </summary>
    public interface IMatrixFilter
    {
        ColorMatrix Matrix { get; }
    }

    public class MatrixFilter : IMatrixFilter
    {
        public MatrixFilter(float[][] matrix)
        {
            Matrix = new ColorMatrix(matrix);
        }

        public ColorMatrix Matrix { get; }
    }

    /// <summary>
    /// Colour matrices (rows R, G, B, A, offset; each column the new R, G, B, A).
    /// </summary>
    public static class MatrixFilters
    {
        private static IMatrixFilter Make(params float[] m) => new MatrixFilter(new[]
        {
            new[] { m[0], m[1], m[2], 0, 0 },
            new[] { m[3], m[4], m[5], 0, 0 },
            new[] { m[6], m[7], m[8], 0, 0 },
            new float[] { 0, 0, 0, 1, 0 },
            new[] { m[9], m[10], m[11], 0, 1 }
        });

        public static IMatrixFilter GreyScale => Make(.299f, .299f, .299f, .587f, .587f, .587f, .114f, .114f, .114f, 0, 0, 0);

        public static IMatrixFilter BlackWhite => Make(1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, 1.5f, -1, -1, -1);

        public static IMatrixFilter Invert => Make(-1, 0, 0, 0, -1, 0, 0, 0, -1, 1, 1, 1);

        public static IMatrixFilter Sepia => Make(.393f, .349f, .272f, .769f, .686f, .534f, .189f, .168f, .131f, 0, 0, 0);

        public static IMatrixFilter Polaroid => Make(1.638f, -.062f, -.262f, -.122f, 1.378f, -.122f, 1.016f, -.016f, 1.383f, .06f, -.05f, -.05f);

        public static IMatrixFilter Lomograph => Make(1.5f, 0, 0, 0, 1.45f, 0, 0, 0, 1.09f, -.1f, -.05f, -.08f);

        public static IMatrixFilter Gotham => Make(.856f, .3f, .3f, .856f, .3f, .3f, .856f, .3f, .3f, -.1f, -.1f, -.05f);

        public static IMatrixFilter Comic => Make(1.35f, -.15f, -.15f, -.15f, 1.35f, -.15f, -.15f, -.15f, 1.35f, -.05f, -.05f, -.05f);

        public static IMatrixFilter HiSatch => Make(3, -1, -1, -1, 3, -1, -1, -1, 3, 0, 0, 0);

        public static IMatrixFilter LoSatch => Make(1, 0, 0, 0, 1, 0, 0, 0, 1, .25f, .25f, .25f);
    }
}

namespace ImageProcessor.Imaging.Filters.EdgeDetection
{
    /// <summary>
    /// A convolution kernel; two-dimensional filters add a vertical kernel.
    /// </summary>
    public interface IEdgeFilter
    {
        double[,] HorizontalGradientOperator { get; }
    }

    public interface I2DEdgeFilter : IEdgeFilter
    {
        double[,] VerticalGradientOperator { get; }
    }

    public class KayyaliEdgeFilter : I2DEdgeFilter
    {
        public double[,] HorizontalGradientOperator => new double[,] { { 6, 0, -6 }, { 0, 0, 0 }, { -6, 0, 6 } };

        public double[,] VerticalGradientOperator => new double[,] { { -6, 0, 6 }, { 0, 0, 0 }, { 6, 0, -6 } };
    }

    public class KirschEdgeFilter : I2DEdgeFilter
    {
        public double[,] HorizontalGradientOperator => new double[,] { { 5, 5, 5 }, { -3, 0, -3 }, { -3, -3, -3 } };

        public double[,] VerticalGradientOperator => new double[,] { { 5, -3, -3 }, { 5, 0, -3 }, { 5, -3, -3 } };
    }

    public class Laplacian3X3EdgeFilter : IEdgeFilter
    {
        public double[,] HorizontalGradientOperator => new double[,] { { -1, -1, -1 }, { -1, 8, -1 }, { -1, -1, -1 } };
    }

    public class Laplacian5X5EdgeFilter : IEdgeFilter
    {
        public double[,] HorizontalGradientOperator => new double[,]
        {
            { -1, -1, -1, -1, -1 }, { -1, -1, -1, -1, -1 }, { -1, -1, 24, -1, -1 }, { -1, -1, -1, -1, -1 }, { -1, -1, -1, -1, -1 }
        };
    }

    public class LaplacianOfGaussianEdgeFilter : IEdgeFilter
    {
        public double[,] HorizontalGradientOperator => new double[,]
        {
            { 0, 0, -1, 0, 0 }, { 0, -1, -2, -1, 0 }, { -1, -2, 16, -2, -1 }, { 0, -1, -2, -1, 0 }, { 0, 0, -1, 0, 0 }
        };
    }

    public class PrewittEdgeFilter : I2DEdgeFilter
    {
        public double[,] HorizontalGradientOperator => new double[,] { { -1, 0, 1 }, { -1, 0, 1 }, { -1, 0, 1 } };

        public double[,] VerticalGradientOperator => new double[,] { { 1, 1, 1 }, { 0, 0, 0 }, { -1, -1, -1 } };
    }

    public class RobertsCrossEdgeFilter : I2DEdgeFilter
    {
        public double[,] HorizontalGradientOperator => new double[,] { { 1, 0 }, { 0, -1 } };

        public double[,] VerticalGradientOperator => new double[,] { { 0, 1 }, { -1, 0 } };
    }

    public class ScharrEdgeFilter : I2DEdgeFilter
    {
        public double[,] HorizontalGradientOperator => new double[,] { { -3, 0, 3 }, { -10, 0, 10 }, { -3, 0, 3 } };

        public double[,] VerticalGradientOperator => new double[,] { { 3, 10, 3 }, { 0, 0, 0 }, { -3, -10, -3 } };
    }

    public class SobelEdgeFilter : I2DEdgeFilter
    {
        public double[,] HorizontalGradientOperator => new double[,] { { -1, 0, 1 }, { -2, 0, 2 }, { -1, 0, 1 } };

        public double[,] VerticalGradientOperator => new double[,] { { 1, 2, 1 }, { 0, 0, 0 }, { -1, -2, -1 } };
    }
}
