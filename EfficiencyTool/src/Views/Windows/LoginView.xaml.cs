using System.Drawing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using EfficiencyTool.ViewModels.Windows;

namespace EfficiencyTool.Views.Windows
{
    public partial class LoginView : Window
    {
        /// <summary>
        /// The tray icon: a left click shows or hides the action panel, a right click opens the
        /// tray menu. The view model disposes of it on quit and restart.
        /// </summary>
        public readonly NotifyIcon notifyIcon;

        public LoginView()
        {
            InitializeComponent();
            var exe = Assembly.GetEntryAssembly()?.Location;
            notifyIcon = new NotifyIcon
            {
                Icon = string.IsNullOrEmpty(exe) ? SystemIcons.Application : System.Drawing.Icon.ExtractAssociatedIcon(exe),
                Text = Assembly.GetEntryAssembly()?.GetName().Name ?? string.Empty,
                Visible = true
            };
            notifyIcon.MouseClick += NotifyIcon_MouseClick;
            Closed += (s, e) => notifyIcon.Dispose();
        }

        private void NotifyIcon_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                (DataContext as LoginViewModel)?.NotifyIconCmd();
            }
            else if (e.Button == MouseButtons.Right)
            {
                var menu = (System.Windows.Controls.ContextMenu)FindResource("TrayMenu");
                menu.DataContext = DataContext;
                menu.Placement = PlacementMode.MousePoint;
                // The menu closes on a click elsewhere only while its window is active.
                Activate();
                menu.IsOpen = true;
            }
        }
    }
}
