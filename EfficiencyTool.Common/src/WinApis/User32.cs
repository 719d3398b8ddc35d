using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.Structs;

namespace EfficiencyTool.Common.WinApis
{
    public enum GetWindowLongFields
    {
        GWL_EXSTYLE = WinapiConstant.GWL_EXSTYLE
    }

    public enum ExtendedWindowStyles
    {
        WS_EX_NOACTIVATE = WinapiConstant.WS_EX_NOACTIVATE
    }

    /// <summary>
    /// user32.dll, as the steps call it, with a few helpers built on it.
    /// </summary>
    public static partial class User32
    {
        public const int GWL_EXSTYLE = WinapiConstant.GWL_EXSTYLE;
        public const int WS_EX_LAYERED = WinapiConstant.WS_EX_LAYERED;
        public const int WM_CLOSE = WinapiConstant.WM_CLOSE;
        /// <summary>
        /// GetAncestor with GA_ROOT walks up the parent chain to the top-level window.
        /// </summary>
        private const uint GA_ROOT = 2;

        /// <summary>
        /// Returning false stops the enumeration. The delegate must stay referenced until
        /// EnumWindows or EnumChildWindows returns.
        /// </summary>
        public delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        /// <summary>
        /// Passed by value to WindowFromPoint, so the layout must be the native X, Y pair.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDesktopWindow();

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetAncestor(IntPtr hWnd, uint flags);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        public static extern bool GetClassName(IntPtr hWnd, StringBuilder className, int maxCount);

        [DllImport("user32.dll")]
        public static extern int GetWindowThreadProcessId(IntPtr hWnd, out int processId);

        [DllImport("user32.dll")]
        public static extern bool IsWindowVisible(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern bool EnumWindows(EnumWindowsProc callback, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool EnumChildWindows(IntPtr parent, EnumWindowsProc callback, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref WindowRect rect);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int cmdShow);

        [DllImport("user32.dll")]
        public static extern bool MoveWindow(IntPtr hWnd, int x, int y, int width, int height, bool repaint);

        [DllImport("user32.dll")]
        public static extern bool SetWindowPos(IntPtr hWnd, IntPtr insertAfter, int x, int y, int cx, int cy, uint flags);

        [DllImport("user32.dll")]
        public static extern int GetWindowLong(IntPtr hWnd, int index);

        [DllImport("user32.dll")]
        public static extern int SetWindowLong(IntPtr hWnd, int index, IntPtr newLong);

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern int PostMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        [DllImport("user32.dll")]
        public static extern bool GetLayeredWindowAttributes(IntPtr hWnd, out uint colorKey, out byte alpha, out int flags);

        [DllImport("user32.dll", EntryPoint = "SetLayeredWindowAttributes")]
        private static extern bool SetLayeredWindowAttributesNative(IntPtr hWnd, uint colorKey, byte alpha, uint flags);

        [DllImport("user32.dll")]
        private static extern IntPtr WindowFromPoint(POINT point);

        [DllImport("user32.dll")]
        private static extern bool PrintWindow(IntPtr hWnd, IntPtr hdc, uint flags);

        /// <summary>
        /// alpha must be 0–255: the cast keeps only the low 8 bits, so 256 becomes 0. A negative
        /// colorKey is reinterpreted as uint.
        /// </summary>
        public static bool SetLayeredWindowAttributes(IntPtr hWnd, int colorKey, int alpha, int flags)
        {
            return SetLayeredWindowAttributesNative(hWnd, (uint)colorKey, (byte)alpha, (uint)flags);
        }

        public static IntPtr GetWindowFromPoint(int x, int y)
        {
            return WindowFromPoint(new POINT { X = x, Y = y });
        }

        /// <summary>
        /// The top-level window that holds hWnd.
        /// </summary>
        public static IntPtr GetRootWindow(IntPtr hWnd)
        {
            var root = GetAncestor(hWnd, GA_ROOT);
            // GetAncestor gives zero for an invalid handle; then hWnd itself is returned.
            return root == IntPtr.Zero ? hWnd : root;
        }

        /// <summary>
        /// The window's bounds; relative to its parent window unless absolute is set.
        /// </summary>
        public static bool GetWindowRectV2(IntPtr hWnd, ref WindowRect rect, bool absolute)
        {
            // On false, rect holds whatever GetWindowRect left there.
            if (!GetWindowRect(hWnd, ref rect))
            {
                return false;
            }
            var parent = GetParent(hWnd);
            // Only child windows are made relative. A top-level window keeps screen coordinates
            // even when absolute is false.
            if (!absolute && parent != IntPtr.Zero)
            {
                var parentRect = default(WindowRect);
                // If the parent's bounds cannot be read, rect stays in screen coordinates and true
                // is still returned.
                if (GetWindowRect(parent, ref parentRect))
                {
                    // Screen (300, 200, 500, 400) under a parent at left 100, top 50 becomes (200,
                    // 150, 400, 350).
                    rect = new WindowRect(rect.Left - parentRect.Left, rect.Top - parentRect.Top,
                        rect.Right - parentRect.Left, rect.Bottom - parentRect.Top);
                }
            }
            return true;
        }

        public static bool IsVisible(IntPtr hWnd)
        {
            return IsWindowVisible(hWnd);
        }

        public static bool IsTopMost(IntPtr hWnd)
        {
            return (GetWindowLong(hWnd, GWL_EXSTYLE) & WinapiConstant.WS_EX_TOPMOST) != 0;
        }

        public static bool SetTopomost(IntPtr hWnd)
        {
            // SWP_NOMOVE | SWP_NOSIZE make the zeros ignored, so only the z-order changes.
            return SetWindowPos(hWnd, new IntPtr(WinapiConstant.HWND_TOPMOST), 0, 0, 0, 0, WinapiConstant.SWP_NOMOVE | WinapiConstant.SWP_NOSIZE);
        }

        public static bool CancelTopomost(IntPtr hWnd)
        {
            return SetWindowPos(hWnd, new IntPtr(WinapiConstant.HWND_NOTOPMOST), 0, 0, 0, 0, WinapiConstant.SWP_NOMOVE | WinapiConstant.SWP_NOSIZE);
        }

        /// <summary>
        /// True for the desktop window or the shell's desktop list (Progman / WorkerW).
        /// </summary>
        public static bool IsDesktop(IntPtr hWnd)
        {
            if (hWnd == GetDesktopWindow())
            {
                return true;
            }
            // 256 characters covers the longest class name Windows allows.
            var name = new StringBuilder(256);
            // If GetClassName fails the builder stays empty, so the test below is false.
            GetClassName(hWnd, name, name.Capacity);
            return name.ToString() == "Progman" || name.ToString() == "WorkerW";
        }

        /// <summary>
        /// The window drawn by itself into a bitmap, so covered windows are captured too.
        /// </summary>
        public static Bitmap GetShotCutImage(IntPtr hWnd)
        {
            var rect = default(WindowRect);
            // A failed GetWindowRect leaves rect zero. Math.Max keeps the bitmap at least 1×1,
            // since a zero size throws.
            GetWindowRect(hWnd, ref rect);
            var bitmap = new Bitmap(Math.Max(1, rect.Width), Math.Max(1, rect.Height));
            using (var graphics = Graphics.FromImage(bitmap))
            {
                var hdc = graphics.GetHdc();
                PrintWindow(hWnd, hdc, 2);
                // The HDC must be released before the Graphics is disposed and before the bitmap
                // is read.
                graphics.ReleaseHdc(hdc);
            }
            return bitmap;
        }
    }
}
