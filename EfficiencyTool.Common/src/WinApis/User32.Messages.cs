using System;
using System.Runtime.InteropServices;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.Structs;

namespace EfficiencyTool.Common.WinApis
{
    /// <summary>
    /// Finding a window by title, the messages the panel exchanges with a second start, and the
    /// clipboard viewer chain.
    /// </summary>
    public static partial class User32
    {
        public const int WM_COPYDATA = WinapiConstant.WM_COPYDATA;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern IntPtr FindWindow(string className, string windowName);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, ref COPYDATASTRUCT lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);
    }
}
