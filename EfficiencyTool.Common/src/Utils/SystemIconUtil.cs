using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace EfficiencyTool.Common.Utils
{
    /// <summary>
    /// The shell's icon for a file, through SHGetFileInfo.
    /// </summary>
    public class SystemIconUtil
    {
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint SHGFI_SMALLICON = 0x1;

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        public static Icon GetFileIcon(string path, bool isSmallIcon)
        {
            var shinfo = new SHFILEINFO();
            var flags = SHGFI_ICON | (isSmallIcon ? SHGFI_SMALLICON : SHGFI_LARGEICON);
            // shinfo starts zeroed, so a failed lookup leaves hIcon zero and gives null.
            FileUtil.SHGetFileInfo(path, 0, ref shinfo, (uint)Marshal.SizeOf(shinfo), flags);
            if (shinfo.hIcon == IntPtr.Zero)
            {
                return null;
            }
            // Clone first: the Icon from FromHandle does not own the handle, which is destroyed on
            // the next line.
            var icon = (Icon)Icon.FromHandle(shinfo.hIcon).Clone();
            // The caller owns the returned hIcon, so each call would leak a GDI handle without
            // this.
            DestroyIcon(shinfo.hIcon);
            return icon;
        }
    }
}
