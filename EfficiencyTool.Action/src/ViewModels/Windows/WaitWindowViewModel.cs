using EfficiencyTool.Action.Models.Windows;
using EfficiencyTool.Action.Views.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.WinApis;
using Stylet;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Interop;

namespace EfficiencyTool.Action.ViewModels.Windows
{
    /// <summary>
    /// View model for a prompt window that lists option buttons and stores the chosen option's
    /// value in WaitWindow.OptionValue before closing.
    /// </summary>
    public class WaitWindowViewModel : ViewModelBase
    {
        #region 变量
        private WaitWindowModel _waitWindow;
        #endregion

        #region 构造方法
        public WaitWindowViewModel(WaitWindowModel waitWindow, string defaultButtonText = "")
        {
            WaitWindow = waitWindow;
            DisplayName = WaitWindow.Title;
            Initialize(defaultButtonText);
        }

        #endregion

        #region 自定义方法
        /// <summary>
        /// Rebuilds Options from scratch, so calling this again does not duplicate buttons; the
        /// default button, when given, is always appended last.
        /// </summary>
        public void Initialize(string defaultButtonText)
        {
            WaitWindow.Options.Clear();
            // A string list becomes one button per entry with Title and Value both set to the
            // entry; any other Option value is turned into text and parsed by ConvertToOptions.
            if (WaitWindow.Option is List<string> ss)
            {
                foreach (var item in ss)
                {
                    WaitWindow.Options.Add(new CommonOptionInfo { Title = item, Value = item, FontSize = WaitWindow.FontSize, IconSize = WaitWindow.IconSize });
                }
            }
            else
            {
                var optionString = WaitWindow.Option?.ToString();
                WaitWindow.Options.AddRange(optionString.ConvertToOptions());
            }
            // An empty or null default text adds no extra button.
            if (!string.IsNullOrEmpty(defaultButtonText))
            {
                WaitWindow.Options.Add(new CommonOptionInfo { Title = defaultButtonText, Value = defaultButtonText, FontSize = WaitWindow.FontSize, IconSize = WaitWindow.IconSize });
            }
        }

        #endregion

        #region 事件
        public WaitWindowModel WaitWindow { get => _waitWindow; set => SetAndNotify(ref _waitWindow, value); }

        /// <summary>
        /// The picked option's Value is recorded before Close, so the caller can read it once the
        /// window is gone.
        /// </summary>
        public void SelectedCmd(CommonOptionInfo item)
        {
            WaitWindow.OptionValue = item.Value;
            Close();
        }
        protected override void OnViewLoaded()
        {
            base.OnViewLoaded();
            // Placement and activation run once the view has loaded, when a window handle exists
            // for the Win32 calls below.
            Execute.Dispatcher.Send(() =>
            {
                if (View != null)
                {
                    if (View is WaitWindowView win)
                    {
                        var width = win.Width;
                        var height = win.Height;
                        switch (WaitWindow.WindowPosition)
                        {
                            // Centers the window on the X, Y point, e.g. a 300x200 window with the
                            // point at 800, 600 gets Left 650 and Top 500.
                            case LanguageKey.MouseCenterScreen:
                                win.Left = X - width / 2;
                                win.Top = Y - height / 2;
                                break;
                            case LanguageKey.MousePosition:
                                win.Left = X;
                                win.Top = Y;
                                break;
                            case LanguageKey.ScreenCenter:
                                // The startup location only takes effect before the window is
                                // shown, so the centered position is also set directly.
                                win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                                win.Left = (SystemParameters.PrimaryScreenWidth - width) / 2;
                                win.Top = (SystemParameters.PrimaryScreenHeight - height) / 2;
                                break;
                            case LanguageKey.TopLeft:
                                win.Left = 0;
                                win.Top = 0;
                                break;
                            case LanguageKey.TopMiddle:
                                // Edge positions use the primary screen's full bounds, so the
                                // window may overlap the taskbar and never follows other monitors.
                                win.Left = (SystemParameters.PrimaryScreenWidth - width) / 2;
                                win.Top = 0;
                                break;
                            case LanguageKey.TopRight:
                                win.Left = SystemParameters.PrimaryScreenWidth - width;
                                win.Top = 0;
                                break;
                            case LanguageKey.BottomLeft:
                                win.Left = 0;
                                win.Top = SystemParameters.PrimaryScreenHeight - height;
                                break;
                            case LanguageKey.BottomMiddle:
                                win.Left = (SystemParameters.PrimaryScreenWidth - width) / 2;
                                win.Top = SystemParameters.PrimaryScreenHeight - height;
                                break;
                            case LanguageKey.BottomRight:
                                win.Left = SystemParameters.PrimaryScreenWidth - width;
                                win.Top = SystemParameters.PrimaryScreenHeight - height;
                                break;
                            default:
                                break;
                        }
                        var helper = new WindowInteropHelper(win);
                        switch (WaitWindow.ActivationMode)
                        {
                            case LanguageKey.NoFocus:
                                // Adds WS_EX_NOACTIVATE to the existing extended styles rather
                                // than replacing them, so clicking the window does not take focus
                                // from the active application.
                                int exStyle = User32.GetWindowLong(helper.Handle, (int)GetWindowLongFields.GWL_EXSTYLE);
                                User32.SetWindowLong(helper.Handle, (int)GetWindowLongFields.GWL_EXSTYLE, (IntPtr)(exStyle | (int)ExtendedWindowStyles.WS_EX_NOACTIVATE));
                                break;
                            case LanguageKey.ActiveFirst:
                                User32.SetForegroundWindow(helper.Handle);
                                break;
                            default:
                                break;
                        }
                    }
                }
            });
        }
        #endregion
    }
}
