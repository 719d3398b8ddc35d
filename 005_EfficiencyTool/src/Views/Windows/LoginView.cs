using System.Windows;
using EfficiencyTool.ViewModels.Windows;
using Forms = System.Windows.Forms;

namespace EfficiencyTool.Views.Windows
{
    /// <summary>
    /// The program's root window: never seen, it holds the tray icon, whose click shows or hides
    /// the panel and whose menu offers show, settings, suspend or resume, restart and quit.
    /// </summary>
    public class LoginView : Window
    {
        public Forms.NotifyIcon notifyIcon;

        public LoginView()
        {
            Width = 0;
            Height = 0;
            WindowStyle = WindowStyle.None;
            ShowInTaskbar = false;
            ShowActivated = false;
            Left = -10000;
            Top = -10000;
            notifyIcon = new Forms.NotifyIcon
            {
                Icon = System.Drawing.SystemIcons.Application,
                Text = Common.Models.Constants.GlobalConstant.AppName,
                Visible = true,
                ContextMenuStrip = new Forms.ContextMenuStrip()
            };
            notifyIcon.MouseClick += (s, e) =>
            {
                if (e.Button == Forms.MouseButtons.Left)
                {
                    ViewModel?.NotifyIconCmd();
                }
            };
            notifyIcon.ContextMenuStrip.Opening += (s, e) => FillMenu();
            Closed += (s, e) => notifyIcon.Dispose();
        }

        private LoginViewModel ViewModel => DataContext as LoginViewModel;

        private void FillMenu()
        {
            var vm = ViewModel;
            var menu = notifyIcon.ContextMenuStrip.Items;
            menu.Clear();
            if (vm == null)
            {
                return;
            }
            menu.Add(vm.Login.ShowWindow, null, (s, e) => vm.ShowMainWindowCmd());
            menu.Add(vm.Login.Set, null, (s, e) => vm.SetCmd());
            menu.Add(vm.Main.Main.HookSwitch ? vm.Login.Start : vm.Login.Stop, null, (s, e) => vm.StopCmd());
            menu.Add(vm.Login.Restart, null, (s, e) => vm.RestartCmd());
            menu.Add(vm.Login.Quit, null, (s, e) => vm.QuitCmd());
        }
    }
}
