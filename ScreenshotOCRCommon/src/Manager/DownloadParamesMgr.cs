namespace ScreenshotOCRCommon.Manager
{
    /// <summary>
    /// The address and target folder of the next model download.
    /// </summary>
    public class DownloadParamesMgr
    {
        public static DownloadParamesMgr Instance { get; } = new DownloadParamesMgr();

        public string LocalSavePath { get; set; }

        public string DownloadUrl { get; set; }
    }
}
