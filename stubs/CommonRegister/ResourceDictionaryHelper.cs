// Stand-in for the maker's sign-in and licence library (CommonRegister): the look, language and
// product details its windows would use. The stand-in shows no window, so it only keeps them.
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using CommonRegister.Models;

namespace CommonRegister.Helpers
{
    public interface ILog
    {
        void WriteExceptionLog(string exceptionTitle, System.Exception ex);

        void WriteLog(string format, params object[] args);

        void WriteLog(object obj);
    }

    public static class ResourceDictionaryHelper
    {
        public static ILog Logger { get; private set; }

        public static CultureInfo Culture { get; private set; }

        public static EnumRegisterType RegisterType { get; private set; }

        public static ProductInfo Product { get; private set; }

        public static void InitLogger(ILog logger, bool enabled) => Logger = logger;

        public static void InitLanguageResource(CultureInfo culture) => Culture = culture;

        public static void InitRegisterType(EnumRegisterType type) => RegisterType = type;

        public static void InitProductInfo(ProductInfo product) => Product = product;

        public static void SetCheckBoxAndAddImageColor(Brush brush)
        {
        }

        public static void SetFontSize(double size)
        {
        }

        public static void SetFocusBorderBrush(Brush brush)
        {
        }

        public static void SetLinkBrush(Brush brush)
        {
        }

        public static void SetTextBrush(Brush brush)
        {
        }

        public static void SetBuyButtonBrush(Brush brush)
        {
        }

        public static void SetErrorBrush(Brush brush)
        {
        }

        public static void SetWindowCorner(CornerRadius radius)
        {
        }

        public static void SetIconPath(string path)
        {
        }

        public static void SetFailedImagePath(string path)
        {
        }

        public static void SetSmallErrorImagePath(string path)
        {
        }

        public static void SetSuccessImagePath(string path)
        {
        }
    }
}
