using System.Configuration;

namespace ScreenshotOCRCommon.Properties
{
    /// <summary>
    /// The OCR part's settings.
    /// </summary>
    public sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// Where the language models are fetched from: the model of language X is this address
        /// followed by "X.zip".
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("https://download.vendor.example/downloads/RecModel/")]
        public string ModelDownloadUrl
        {
            get { return (string)this[nameof(ModelDownloadUrl)]; }
            set { this[nameof(ModelDownloadUrl)] = value; }
        }
    }
}
