/*
 * Holds Win32 DLL names for P/Invoke declarations and integer constants for ShowWindow commands,
 * window styles, window messages, SetWindowPos arguments and process access rights. The values
 * match the Windows SDK definitions. Style and SWP values are bit flags and are combined with
 * bitwise OR.
 */
namespace EfficiencyTool.Common.Models.Constants
{
    public class WinapiConstant
    {

        /// <summary>
        /// DLL names used in DllImport attributes.
        /// </summary>
        public const string User32 = "user32.dll";
        public const string Gdi32 = "gdi32.dll";
        public const string Dwmapi = "dwmapi.dll";
        public const string Gdiplus = "gdiplus.dll";
        public const string Kernel32 = "kernel32.dll";
        public const string Psapi = "Psapi.dll";

        /// <summary>
        /// nCmdShow values for ShowWindow.
        /// </summary>
        public const int SW_HIDE = 0;
        public const int SW_SHOWNORMAL = 1;

        public const int SW_RESTORE = 9;
        public const int SW_MINIMIZE = 6;
        public const int SW_MAXIMIZE = 3;

        /// <summary>
        /// BitBlt raster operation that copies the source pixels directly.
        /// </summary>
        public const int SRCCOPY = 0x00CC0020;


        /// <summary>
        /// Extended styles are read and written through GWL_EXSTYLE, and plain styles through
        /// GWL_STYLE.
        /// </summary>
        public const int WS_EX_TOPMOST = 0x00000008;
        public const int WS_MAXIMIZE = 0x01000000;
        public const int WS_MINIMIZE = 0x20000000; //窗口最小化 
        public const int WS_MAXIMIZEBOX = 0x00010000; //窗口有最大化按钮
        public const int WS_MINIMIZEBOX = 0x00020000; //窗口有最小化按钮 
        public const int WS_CHILD = 0x40000000;
        public const int WS_CAPTION = 0x00C00000;

        public const int WS_BORDER = 0x00800000;
        /// <summary>
        /// unchecked is needed because 0x80000000 exceeds int.MaxValue, so it becomes int.MinValue
        /// with only the sign bit set.
        /// </summary>
        public const int WS_POPUP = unchecked((int)0x80000000); /*FOR WS_STYLE*/
        public const int WS_SYSMENU = 0x00080000;
        public const int WS_VISIBLE = 0x10000000;

        /// <summary>
        /// Negative offsets passed to GetWindowLong and SetWindowLong.
        /// </summary>
        public const int GWL_EXSTYLE = -20;
        public const int GWL_STYLE = -16;

        public const int WS_EX_NOACTIVATE = 0x08000000;


        public const int WM_GETTEXT = 0x000D; //13
        /// <summary>
        /// Message that carries a data block from one window to another, including across
        /// processes.
        /// </summary>
        public const int WM_COPYDATA = 0x4A;
        /// <summary>
        /// Messages of the clipboard viewer chain.
        /// </summary>
        public const int WM_DRAWCLIPBOARD = 0x308; //776
        public const int WM_CHANGECBCHAIN = 0x0030D; //781

        //分层支持
        public const int WS_EX_LAYERED = 0x00080000;
        //应用setLayeredWindowAttributes进行透明度设置（支持WS_EX_LAYERED）
        public const int LWA_ALPHA = 0x00000002;

        public const int WM_CLOSE = 0x0010; //16

        /// <summary>
        /// hWndInsertAfter values for SetWindowPos, which are passed as handles.
        /// </summary>
        public const int HWND_TOP = 0;
        public const int HWND_BOTTOM = 1;
        public const int HWND_TOPMOST = -1;
        public const int HWND_NOTOPMOST = -2;

        /// <summary>
        /// Combined with OR, for example SWP_NOSIZE | SWP_NOMOVE = 0x0003, which changes only the
        /// z-order while keeping the size and position.
        /// </summary>
        public const int SWP_NOSIZE = 0x0001;
        public const int SWP_NOMOVE = 0x0002;
        public const int SWP_NOZORDER = 0x0004;
        public const int SWP_NOREDRAW = 0x0008;
        public const int SWP_NOACTIVATE = 0x0010;
        public const int SWP_FRAMECHANGED = 0x0020;
        public const int SWP_SHOWWINDOW = 0x0040;
        public const int SWP_HIDEWINDOW = 0x0080;

        /// <summary>
        /// Access mask for OpenProcess that requests all rights.
        /// </summary>
        public const int PROCESS_ALL_ACCESS = 0x1F0FFF;

        /// <summary>
        /// Together with WS_EX_LAYERED, this lets mouse input pass through the window.
        /// </summary>
        public const int WS_EX_TRANSPARENT = 0x00000020;


    }
}
