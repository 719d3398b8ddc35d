using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace EfficiencyTool.Control.Windows
{
    /// <summary>
    /// A message shown at a given place until it is closed. A penetrable one lets mouse clicks
    /// through to the windows below.
    /// </summary>
    public partial class ToastView : Window
    {
        private const int GWL_EXSTYLE = -20;
        private const int WS_EX_TRANSPARENT = 0x20;
        private readonly bool _isPenetrable;

        public ToastView(string message, bool isPenetrable, double left, double top)
        {
            InitializeComponent();
            MessageText.Text = message;
            _isPenetrable = isPenetrable;
            Left = left;
            Top = top;
        }

        /// <summary>
        /// The window handle does not exist yet in the constructor; this is the first point where
        /// it can be read, so the extended style is set here.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            if (_isPenetrable)
            {
                var hwnd = new WindowInteropHelper(this).Handle;
                // ORing the bit in keeps the extended styles WPF already set and only adds
                // WS_EX_TRANSPARENT, which lets clicks pass to the windows below.
                SetWindowLong(hwnd, GWL_EXSTYLE, GetWindowLong(hwnd, GWL_EXSTYLE) | WS_EX_TRANSPARENT);
            }
        }

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);
    }
}
