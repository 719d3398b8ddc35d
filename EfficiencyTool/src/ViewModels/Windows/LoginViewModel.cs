using Stylet;
using System;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using WindowsInput.Events;
using WindowsInput.Events.Sources;
using System.IO;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Models.Windows;
using EfficiencyTool.Views.Windows;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Constants;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Text;
using EfficiencyTool.Common.WinApis;
using Microsoft.VisualBasic;
using WindowsInput.Native;
using System.Windows.Automation;
using Newtonsoft.Json.Linq;
using MessageBox = System.Windows.MessageBox;
using TSCommon;
using EfficiencyTool.Common.Delegates;
using System.Diagnostics;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Control.Enums;
using EfficiencyTool.Control.Extends;
using EfficiencyTool.Control.Utils;
using EfficiencyTool.Control.Windows;
using ScreenshotOCRCommon.Heplers;
using SecurityLaunchCLR;
using System.Windows.Controls;
using Quicker.Server.Services;
using System.Diagnostics.Tracing;
using GA = EfficiencyTool.Common.GA;


#pragma warning disable CA1416

namespace EfficiencyTool.ViewModels.Windows
{
    public partial class LoginViewModel : ViewModelBase, IHandle<Dictionary<string, object>>
    {
        #region Properties

        private LoginModel login;

        public LoginModel Login
        {
            get
            {
                return login;
            }

            set
            {
                if (login != value)
                {
                    login = value;

                    OnPropertyChanged("Login");
                }
            }
        }

        private MainWindowViewModel main;

        public MainWindowViewModel Main
        {
            get
            {
                return main;
            }

            set
            {
                if (main != value)
                {
                    main = value;

                    OnPropertyChanged("Main");
                }
            }
        }
        /// <summary>
        /// Timestamp of the last accepted show in Visual Studio (devenv); MouseButton ignores
        /// presses closer than 100 ms to it. The constructor seeds it with the start time.
        /// </summary>
        private DateTime DateTime;

        #endregion Properties

        #region Construction

        public LoginViewModel(IWindowManager windowManger, IEventAggregator eventAggregator)
        {
            DateTime = DateTime.Now;

            WindowManger = windowManger;
            EventAggregator = eventAggregator;
            Login = new LoginModel();

            // First run means the action table has no rows at all, ignoring the user name.
            GlobalVariable.IsFirstRun = (0 == new ActionInfoSqliteHelper().ReadFullTableNotUserName().Count);

            // Everything below runs only when MutexResult is false.
            if (!GlobalVariable.MutexResult)
            {
                Main = new MainWindowViewModel();
                EventAggregator.Subscribe(this, EventAggregatorToken.LoginViewModelToken);

                RestartNotifyIcon();

                WindowsInputInitialization();
                // Nobody is signed in yet: the not-signed-in user's hotkeys, QuickLaunch key and
                // mouse buttons are registered (a fresh install gets its default configuration).
                WindowsInputAgainInitialization();

                ShowWindow(Main);

                var usedActionRecords = new UsedActionRecordSqLiteHelper().ReadFullTable();
                // IsUsersStay is true when no used-action record was updated today. The dates are
                // compared as yyyy-MM-dd strings.
                GlobalVariable.IsHasUsedActionRecord = usedActionRecords.Count() > 0;

                var fetchTime = DateTime.Now.ToString("yyyy-MM-dd");
                GlobalVariable.IsUsersStay = usedActionRecords.FirstOrDefault(e => e.UpdateTime.ToString("yyyy-MM-dd") == fetchTime) == null;
                Task.Run(() =>
                {
                    try
                    {
                        var searcher = new System.Management.ManagementObjectSearcher("Select * from Win32_Processor");
                        // Only the name of the last processor returned is kept.
                        foreach (var item in searcher.Get())
                        {
                            GlobalVariable.CPUName = item["Name"].ToString();
                        }

                        searcher.Dispose();
                    }
                    catch (Exception ex)
                    {
                        LogUtil.Logger.Error(ex.Message, ex);
                    }
                });
                GA.GAHelper.AsynSend("Action_Information", "Action_Count", new ActionInfoSqliteHelper().ReadFullTable().Where(e => !string.IsNullOrEmpty(e.Title)).Count().ToString());
                // OCR is set up only on 64-bit Windows, and only when the checks in
                // IsHaveInstructionSet pass.
                if (Environment.Is64BitOperatingSystem)
                {
                    IsHaveInstructionSet();
                }
                RefreshActionLibraryListTimer();
            }
        }

        #endregion Construction

        #region Command

        #region LoginCmd

        public void LoginCmd()
        {
        }

        #endregion LoginCmd

        #region NotifyIconCmd

        /// <summary>
        /// NotifyIcon 点击命令
        /// </summary>
        public void NotifyIconCmd()
        {
            try
            {
                if (Main.Main.IsShow)
                {
                    HideMainWindow();
                }
                else
                {
                    ShowMainWindowCmd();
                }
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        public void ShowMainWindowCmd()
        {
            // 屏幕宽度
            var x = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / 2;
            // 屏幕高度
            var y = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height / 2;
            ShowMainWindow(x, y);
        }

        #endregion NotifyIconCmd

        #region SetCmd

        public void SetCmd()
        {
            Main.SettingCmd();
        }

        #endregion SetCmd

        #region StopCmd

        public void StopCmd()
        {
            try
            {
                if (Main.Main.HookSwitch)
                {
                    Main.Main.HookSwitch = false;
                    CommonUtil.ShowSuccess(LanguageKey.Resume);
                    AsynSend(ActionCategory.Tool_Function.ToString(), "Suspend", "recovery");
                }
                else
                {
                    Main.Main.HookSwitch = true;
                    CommonUtil.ShowWarn(LanguageKey.SuspendFunction);
                    AsynSend(ActionCategory.Tool_Function.ToString(), "Suspend", "suspend");
                }

                HideMainWindow();
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        #endregion StopCmd

        #region RestartCmd

        public void RestartCmd()
        {
            Task.Run(RestartApp);
        }

        /// <summary>
        /// 重启
        /// </summary>
        private void RestartApp()
        {
            try
            {
                HideMainWindow();

                Main.ClearCreateBasicActions();
                NotifyIconDispose();

                // The input hooks are released before restarting, so the new instance can install
                // its own hooks.
                GlobalVariable.Mouse.Dispose();
                GlobalVariable.Keyboard.Dispose();
                // This is a synchronous send, so the close event goes out before the process
                // exits.
                GA.GAHelper.SyncSend("CrashRate", "Close", DateTime.Now.ToString("HH"));
                // Application.Restart must run on the UI thread, and the process exits straight
                // after it, so the shutdown steps above must finish first.
                Execute.OnUIThreadSync(() =>
                {
                    System.Windows.Forms.Application.Restart();
                    Environment.Exit(0);
                });
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        #endregion RestartCmd

        #region QuitCmd

        /// <summary>
        /// 关闭
        /// </summary>
        public void QuitCmd()
        {

            // Asks for confirmation before quitting while created actions are still running. Any
            // answer other than Yes cancels the quit.
            if (Main.Main.CreateBasicActions.Count > 0)
            {
                if (ShowMessageBox(LanguageUtil.GetValue(LanguageKey.HaveFunctionRun), null, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    return;
                }
            }


            Task.Run(QuitApp);
        }

        /// <summary>
        /// 退出
        /// </summary>
        private void QuitApp()
        {
            try
            {
                CommonUtil.ShowSuccess(LanguageKey.BetterClose);

                HideMainWindow();
                Main.ClearCreateBasicActions();
                NotifyIconDispose();

                GlobalVariable.Mouse.Dispose();
                GlobalVariable.Keyboard.Dispose();
                GA.GAHelper.SyncSend("CrashRate", "Close", DateTime.Now.ToString("HH"));
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        #endregion QuitCmd

        #region HideMainWindow

        /// <summary>
        /// 隐藏主窗体
        /// </summary>
        public void HideMainWindow()
        {
            // The main window view model is recreated when its window has been closed. Every show
            // and hide path repeats this check.
            if (Main.ScreenState == ScreenState.Closed)
            {
                Main = new MainWindowViewModel();
                ShowWindow(Main);
            }

            Main.HideMainWindow();
        }

        #endregion HideMainWindow

        #region ShowMainWindow

        /// <summary>
        /// 显示主窗体
        /// </summary>
        public void ShowMainWindow()
        {

            // The panel opens at the last mouse position recorded by Mouse_Moved.
            GlobalVariable.ShowMainWindowMouseX = X;
            GlobalVariable.ShowMainWindowMouseY = Y;

            if (Main.ScreenState == ScreenState.Closed)
            {
                Main = new MainWindowViewModel();
                ShowWindow(Main);
            }

            // The panel stays hidden while a screenshot is in progress.
            if (!ScreenshotView.IsScreenshot)
            {
                Main.ShowMainWindow();
            }
        }

        /// <summary>
        /// 显示主窗体
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        public void ShowMainWindow(int x, int y)
        {
            if (Main.ScreenState == ScreenState.Closed)
            {
                Main = new MainWindowViewModel();
                ShowWindow(Main);
            }

            Main.ShowMainWindow(x, y);
        }

        #endregion ShowMainWindow

        #region Network

        #region CheckUpdate

        public void CheckUpdate()
        {
            UpdateCom.Helpers.UpdaterHelper.CheckUpdateWithAutoCheck(LanguageUtil.CurLanuageCultureInfo, __nca5b25da1ca0d18ff8ad9751.Instance().GetPID());
        }

        #endregion CheckUpdate

        #endregion Network

        #endregion Command

        #region Protected

        /// <summary>
        /// 视图加载完成
        /// </summary>
        protected override void OnViewLoaded()
        {
            base.OnViewLoaded();

            if (!GlobalVariable.MutexResult)
            {
                //检查文件是否被修改
                if (SecurityLaunchCore.Instance().CheckFilesBeModified())
                {
                    LogUtil.Logger.Error("The current program is a cracked version!");
                    this.ShowDialog(new SecurityLaunchCLRViewModel());
                    Environment.Exit(0);
                    return;
                }
                Task.Run(() =>
                {
                    //崩溃统计
                    AsynSend("CrashRate", "Start", DateTime.Now.ToString("HH"));
                    var configSqliteHelper = new ConfigSqliteHelper();
                    var dailyStart = configSqliteHelper.GetConfigByKey(ConfigKey._DailyStart);
                    if (dailyStart == null)
                    {
                        // The new key is stored under the same ConfigKey._DailyStart that the
                        // lookup reads.
                        configSqliteHelper.InsertOrReplace(new Config { Key = ConfigKey._DailyStart.ToString(), Value = DateTime.Today.ToString() });
                        //用户每日启动数量
                        var firstLayout = configSqliteHelper.GetConfigByKey(ConfigKey.FirstLayout)?.Value;
                        if (!string.IsNullOrEmpty(firstLayout))
                        {
                            AsynSend("Users", "Start_Daily", firstLayout.Split(' ').First());
                        }
                    }
                    else
                    {
                        // The stored value is compared with DateTime.Today.ToString(), so the
                        // start is counted once per calendar day in the current culture's date
                        // format.
                        if (dailyStart.Value != DateTime.Today.ToString())
                        {
                            dailyStart.Value = DateTime.Today.ToString();
                            configSqliteHelper.Update(dailyStart);
                            //用户每日启动数量
                            var firstLayout = configSqliteHelper.GetConfigByKey(ConfigKey.FirstLayout)?.Value;
                            if (!string.IsNullOrEmpty(firstLayout))
                            {
                                AsynSend("Users", "Start_Daily", firstLayout.Split(' ').First());
                            }
                        }
                    }

                    // The DPI check runs before the update check and the first-run window.
                    // GetPrimaryScreenDpi dispatches synchronously to the UI thread.
                    GetPrimaryScreenDpi();
                    CheckUpdate();

                    if (GlobalVariable.IsFirstRun)
                    {
                        ShowWindow(new FirstViewModel());
                    }

                    if ("True" == new ConfigSqliteHelper().GetConfigByKey(ConfigKey.IsShowRun)?.Value)
                    {
                        // The one-second delay lets the window and tray icon finish appearing
                        // before the auto-run message is shown.
                        Thread.Sleep(1000);
                        CommonUtil.ShowSuccess(LanguageKey.AutoRunMessage);
                    }
                });
            }
        }

        #endregion Protected

        #region GetPrimaryScreenDpi

        public void GetPrimaryScreenDpi()
        {
            Execute.Dispatcher.Send(() =>
            {
                try
                {
                    if (View == null) return;
                    PresentationSource ps = PresentationSource.FromVisual((LoginView)View);
                    if (null != ps)
                    {
                        // Nothing happens when the DPI scale is unchanged. When it changes, the
                        // stored factors are updated and the notifier is disposed, so it is
                        // created again for the new scale.
                        if (GlobalVariable.PrimaryScreenProportionX == ps.CompositionTarget.TransformToDevice.M11
                     && GlobalVariable.PrimaryScreenProportionY == ps.CompositionTarget.TransformToDevice.M22)
                        {
                            return;
                        }

                        GlobalVariable.PrimaryScreenProportionX = ps.CompositionTarget.TransformToDevice.M11;
                        GlobalVariable.PrimaryScreenProportionY = ps.CompositionTarget.TransformToDevice.M22;

                        CommonUtil.NotifierDispose();
                    }
                }
                catch { }
            });
        }

        #endregion GetPrimaryScreenDpi

        #region NotifyIconDispose

        public void NotifyIconDispose()
        {
            Execute.OnUIThreadSync(() =>
            {
                if (View == null) return;
                ((LoginView)View).notifyIcon.Dispose();
            });
        }

        #endregion NotifyIconDispose

        #region RestartNotifyIcon

        public void RestartNotifyIcon()
        {
            Login.ShowWindow = LanguageUtil.GetValue(LanguageKey.ShowWindow);
            Login.Set = LanguageUtil.GetValue(LanguageKey.Settings);
            Login.Stop = LanguageUtil.GetValue(LanguageKey.Suspend);
            Login.Start = LanguageUtil.GetValue(LanguageKey.Resume);
            Login.Restart = LanguageUtil.GetValue(LanguageKey.RestartAppName);
            Login.Quit = LanguageUtil.GetValue(LanguageKey.Exit);

            Main.Main.ViewPrice = LanguageUtil.GetValue(LanguageKey.MemberPirce);
            Main.Main.ActionLibraryTip = LanguageUtil.GetValue(LanguageKey.FunctionLibrary);
            Main.Main.TopmostTip = LanguageUtil.GetValue(LanguageKey.WindowPinned);
            Main.Main.CloseMainTip = LanguageUtil.GetValue(LanguageKey.CloseWindow);
            Main.Main.UserTip = UserType.Standard == GlobalVariable.UserType ? LanguageUtil.GetValue(LanguageKey.TitleHaveLogin) : LanguageUtil.GetValue(LanguageKey.LicenseActivationSuccess);
        }

        #endregion RestartNotifyIcon

        #region Handle

        public void Handle(Dictionary<string, object> message)
        {
            foreach (var item in message)
            {
                switch (item.Key)
                {
                    case "QuitCmd":
                        QuitCmd();
                        break;

                    case "StopCmd":
                        StopCmd();
                        break;

                    case "RestartNotifyIcon":
                        RestartNotifyIcon();
                        break;

                    case "GetPrimaryScreenDpi":
                        GetPrimaryScreenDpi();
                        break;

                    case "InstantiationMainWindow":
                        InstantiationMainWindow((bool)item.Value);
                        break;

                    case "WindowsInputAgainInitialization":
                        WindowsInputAgainInitialization();
                        break;

                    case "NotifyIconDispose":
                        NotifyIconDispose();
                        break;

                    case "ListenerTriggered":
                        ListenerTriggered((KeyCode)item.Value);
                        break;

                    case "IsHaveInstructionSet":
                        if (Environment.Is64BitOperatingSystem)
                        {
                            IsHaveInstructionSet();
                        }
                        break;

                    case "ListenerActionTriggered":
                        // The ListenerActionTriggered payload must be a (string, List<KeyCode>)
                        // tuple, and InstantiationMainWindow expects a bool. Any other value type
                        // throws an invalid cast here.
                        var value = ((string, List<KeyCode>))item.Value;
                        ListenerActionTriggered(value.Item1, value.Item2);
                        break;
                }
            }
        }

        #endregion Handle

        #region InstantiationMainWindow

        public void InstantiationMainWindow(bool value = false)
        {
            if (Main.ScreenState == ScreenState.Closed)
            {
                Main = new MainWindowViewModel();
                ShowWindow(Main);
                return;
            }

            // The panel is rebuilt only while it is hidden, so a panel the user is looking at is
            // never torn down.
            if (!Main.IsHideMainWindow())
            {
                return;
            }

            // The old window is closed before the new one is shown, so only one main window exists
            // at a time.
            Main.Close();
            Main = null;

            Main = new MainWindowViewModel();
            ShowWindow(Main);
            GetPrimaryScreenDpi();
        }

        #endregion InstantiationMainWindow

        public void ListenerActionTriggered(string actionId, List<KeyCode> keyCodes)
        {
            // An existing listener for this action is disabled and dropped before any new one is
            // registered, so changing a hotkey never leaves two listeners firing. An empty key
            // list only removes the listener.
            if (GlobalVariable.ActionListener.ContainsKey(actionId))
            {
                var listener = GlobalVariable.ActionListener[actionId];
                listener.Enabled = false;
                // Removing a new lambda does not detach the handler that was added earlier.
                // Disabling the listener is what actually stops it from firing.
                listener.Triggered -= (x, y) =>
                {
                    ActionListener_Triggered(GlobalVariable.Keyboard, actionId, y);
                };
                GlobalVariable.ActionListener.Remove(actionId);
            }


            if (keyCodes.Count > 0)
            {
                var chord2 = new KeyChordEventSource(GlobalVariable.Keyboard, new ChordClick(keyCodes));
                chord2.Triggered += (x, y) =>
                {
                    ActionListener_Triggered(GlobalVariable.Keyboard, actionId, y);
                };

                // The chord is told not to reset when its parent source is enabled or disabled.
                chord2.Reset_On_Parent_EnabledChanged = false;

                chord2.Enabled = true;

                GlobalVariable.ActionListener.Add(actionId, chord2);
            }
        }

        #region WindowsInputAgainInitialization

        /// <summary>
        /// WindowsInput 再次初始化
        /// </summary>
        public void WindowsInputAgainInitialization()
        {
            foreach (var item in GlobalVariable.Listener)
            {
                // QuickLaunch, AltTab, F8 and CtrlV stay enabled across re-initialisation. Every
                // other listener is turned off before the config is reloaded.
                if (item.Key != ConfigKey.QuickLaunch.ToString() && !object.Equals("AltTab", item.Key) && !object.Equals("F8", item.Key)
                    && !object.Equals("CtrlV", item.Key))
                {
                    item.Value.Enabled = false;
                }
            }

            foreach (var item in GlobalVariable.ActionListener)
            {
                item.Value.Enabled = false;
            }

            GlobalVariable.ActionListener.Clear();

            ConfigSqliteHelper configSqliteHelper = new ConfigSqliteHelper();
            var list = configSqliteHelper.ReadFullTable();
            // With an empty config table, a user who is not logged in gets defaults. A logged-in
            // user's not-logged-in configs are applied instead, and only AutoStart, AutoUpdate and
            // IsShowRun are copied into the table.
            if (0 == list.Count)
            {
                if (string.IsNullOrEmpty(GlobalVariable.UserName))
                {
                    InitializationConfig(configSqliteHelper);
                }
                else
                {
                    list = configSqliteHelper.GetNotLoginConfigs();
                    if (0 == list.Count)
                    {
                        InitializationConfig(configSqliteHelper);
                    }
                    else
                    {
                        InitializationNotLoginConfig(list);

                        foreach (var item in list)
                        {
                            if (item.Key != ConfigKey.AutoStart.ToString()
                                && item.Key != ConfigKey.AutoUpdate.ToString()
                                && item.Key != ConfigKey.IsShowRun.ToString())
                            {
                                continue;
                            }

                            configSqliteHelper.InsertOrReplace(item);
                        }
                    }
                }
            }
            else
            {
                InitializationNotLoginConfig(list);
            }

            var actionInfos = new ActionInfoSqliteHelper().ReadFullTable();
            foreach (var item in actionInfos)
            {
                if (!string.IsNullOrEmpty(item.Hotkey))
                {
                    // Stored hotkeys use the full-width plus sign '＋' between keys, not the ASCII
                    // '+'.
                    ListenerActionTriggered(item.Id, item.Hotkey.ToKeyCodes('＋'));
                }
            }
        }

        /// <summary>
        /// 初始化非登录配置文件
        /// </summary>
        /// <param name="list"></param>
        private void InitializationNotLoginConfig(List<Config> list)
        {
            foreach (var item in list)
            {
                if (item.Key == ConfigKey.MiddleDown.ToString())
                {
                    MiddleDown = "True" == item.Value;
                }
                else if (item.Key == ConfigKey.MiddleLongDown.ToString())
                {
                    MiddleLongDown = "True" == item.Value;
                }
                else if (item.Key == ConfigKey.RightLongDown.ToString())
                {
                    RightLongDown = "True" == item.Value;
                }
                else if (item.Key == ConfigKey.X1Down.ToString())
                {
                    X1Down = "True" == item.Value;
                }
                else if (item.Key == ConfigKey.X1LongDown.ToString())
                {
                    X1LongDown = "True" == item.Value;
                }
                else if (item.Key == ConfigKey.X2Down.ToString())
                {
                    X2Down = "True" == item.Value;
                }
                else if (item.Key == ConfigKey.X2LongDown.ToString())
                {
                    X2LongDown = "True" == item.Value;
                }
                else if (item.Key == ConfigKey.QuickLaunch.ToString())
                {
                    HotKey = item.Value;
                    if (!string.IsNullOrEmpty(HotKey))
                    {
                        ListenerTriggered(HotKey.ToKeyCode());
                    }
                }
                else if (item.Key == ConfigKey.FirstLayout.ToString())
                {
                    if (DateTime.TryParse(item.Value, out DateTime value))
                    {
                        // The day count is inclusive. First use today gives 1, and first use
                        // yesterday gives 2.
                        GlobalVariable.UsedDay = (DateTime.Today - value).Days + 1;
                    }
                }
            }
        }

        /// <summary>
        /// 初始化配置文件
        /// </summary>
        private void InitializationConfig(ConfigSqliteHelper configSqliteHelper)
        {
            MiddleDown = true;

            configSqliteHelper.InsertOrReplace(new Config { Key = ConfigKey.IsShowRun.ToString(), Value = "True" });

            configSqliteHelper.InsertOrReplace(new Config { Key = ConfigKey.MiddleDown.ToString(), Value = MiddleDown.ToString() });
            AsynSend(ActionCategory.Set_Up.ToString(), Function.Call_Out_Mouse.ToString(), ConfigKey.MiddleDown.ToString());

            configSqliteHelper.InsertOrReplace(new Config { Key = ConfigKey.AutoStart.ToString(), Value = "True" });

            FileUtil.CreateDesktopShortcut(true);
            AsynSend(ActionCategory.Set_Up.ToString(), Function.Auto_Start.ToString(), "");

            configSqliteHelper.InsertOrReplace(new Config { Key = ConfigKey.AutoUpdate.ToString(), Value = "True" });
            AsynSend(ActionCategory.Set_Up.ToString(), Function.Update_Reminder.ToString(), "");

            configSqliteHelper.InsertOrReplace(new Config { Key = ConfigKey.AppVersion.ToString(), Value = GlobalVariable.Version });
            // The time part is always 00:00:00 because DateTime.Today has no time. The date is
            // later read back both by DateTime.TryParse and through Split(' ').First().
            configSqliteHelper.InsertOrReplace(new Config { Key = ConfigKey.FirstLayout.ToString(), Value = DateTime.Today.ToString("yyyy-MM-dd HH:mm:ss") });
        }

        #region Events

        private void F8_Triggered(IKeyboardEventSource keyboard, object sender, KeyChordEventArgs e)
        {
            EfficiencyTool.Action.Models.Variables.GlobalVariable.IsClickF8 = true;
        }

        private void CtrlV_Triggered(IKeyboardEventSource keyboard, object sender, KeyChordEventArgs e)
        {
            IntPtr windowHandle = User32.GetForegroundWindow();
            User32.GetWindowThreadProcessId(windowHandle, out int processId);
            var process = Process.GetProcessById(processId);
            if ("explorer" != process.ProcessName)
            {
                return;
            }

            var files = ClipboardUtil.GetFileDropList().Cast<string>().ToList();
            // Files are moved only when every file on the clipboard was previously marked as cut.
            // Any other paste is left to Explorer. CutFiles is cleared afterwards in every case
            // where the foreground process is Explorer.
            if (files.Count > 0 && 0 == files.Except(GlobalVariable.CutFiles).ToList().Count)
            {
                string folder;
                if (User32.IsDesktop(windowHandle))
                {
                    folder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                }
                else
                {
                    // For an Explorer window, the folder is read from the window title. This only
                    // works when the title is a full path, and the Directory.Exists check skips
                    // everything else.
                    var windowTitle = new StringBuilder(256);
                    User32.GetWindowText(windowHandle, windowTitle, windowTitle.Capacity);
                    folder = windowTitle.ToString();
                }

                if (string.IsNullOrEmpty(folder) || !Directory.Exists(folder))
                {
                    return;
                }

                // The clipboard is cleared before moving, so the file list cannot be pasted a
                // second time.
                ClipboardUtil.Clear();
                if (folder.Last() != '\\' && folder.Last() != '/')
                {
                    folder += "\\";
                }

                foreach (var file in GlobalVariable.CutFiles)
                {
                    var target = folder + Path.GetFileName(file);
                    // Paths that are not files are treated as folders. A failed move is ignored
                    // and the loop continues with the next item.
                    if (File.Exists(file))
                    {
                        try
                        {
                            File.Move(file, target);
                        }
                        catch
                        {
                        }

                        continue;
                    }

                    try
                    {
                        Directory.Move(file, target);
                    }
                    catch
                    {
                    }
                }
            }

            GlobalVariable.CutFiles.Clear();
        }

        private void AltTab_Triggered(IKeyboardEventSource keyboard, object sender, KeyChordEventArgs e)
        {
            if (Main.Main.IsShow)
            {
                RefreshCurrentApplication(User32.GetForegroundWindow());
            }
        }

        private void QuickLaunch_Triggered(IKeyboardEventSource keyboard, object sender, KeyChordEventArgs e)
        {
            if ((Main.Main.Topmost && Main.Main.IsShow) || Main.Main.HookSwitch)
            {
                return;
            }

            // Swallowing the hotkey keeps the foreground application from also acting on it.
            e.Input.Next_Hook_Enabled = false;
            if (Main.Main.IsShow)
            {
                HideMainWindow();
                return;
            }

            ShowMainWindow();
        }

        public void ActionListener_Triggered(IKeyboardEventSource keyboard, object x, KeyChordEventArgs y)
        {
            if (Main.Main.HookSwitch)
            {
                return;
            }

            // The hotkey is swallowed even while a key is being recorded, so recording does not
            // pass it on to other applications.
            y.Input.Next_Hook_Enabled = false;

            if (GlobalVariable.IsRecordingKey)
            {
                return;
            }
            var actionInfoDBHelper = new ActionInfoSqliteHelper();
            // x is passed in as the action id by the handler wired up in ListenerActionTriggered.
            var hotkeyActionInfo = actionInfoDBHelper.GetActionById(x?.ToString());
            var mainActionInfo = new MainActionInfo
            {
                Id = hotkeyActionInfo.Id,
                ProcessName = hotkeyActionInfo.ProcessName,
                Title = hotkeyActionInfo.Title,
                Icon = hotkeyActionInfo.Icon,
                Tip = hotkeyActionInfo.Tip,
                Category = hotkeyActionInfo.Category,
                Page = hotkeyActionInfo.Page,
                Index = hotkeyActionInfo.Index,
            };
            Main.ExcuteActionCmd(mainActionInfo);
        }

        private void Keyboard_KeyDown(object keyboard, EventSourceEventArgs<KeyDown> e)
        {
            ActionDelegate.Keyboard_KeyDown?.Invoke(keyboard, e);
        }

        private void Keyboard_KeyUp(object keyboard, EventSourceEventArgs<KeyUp> e)
        {
            ActionDelegate.Keyboard_KeyUp?.Invoke(keyboard, e);
        }

        /// <summary>
        /// 鼠标位置变化
        /// </summary>
        /// <param name="mouse"></param>
        /// <param name="e"></param>
        private void Mouse_Moved(object mouse, EventSourceEventArgs<MouseMove> e)
        {
            if (e.RawData is EventSourceEventArgs<WindowsInput.Native.MouseInput> mouseInput)
            {
                X = mouseInput.Data.X;
                Y = mouseInput.Data.Y;
            }
        }

        private void RefreshCurrentApplication(IntPtr windowHandle)
        {
            Task.Run(() =>
            {
                try
                {
                    if (GlobalVariable.AppHandles.Contains(windowHandle))
                    {
                        return;
                    }

                    if (windowHandle != IntPtr.Zero && GlobalVariable.CurrentApplicationHandle != windowHandle)
                    {
                        GlobalVariable.CurrentApplicationHandle = windowHandle;
                        User32.GetWindowThreadProcessId(windowHandle, out int processId);
                        GlobalVariable.CurrentWindowProcessId = processId;
                        if (Main.Main.IsShow)
                        {
                            Main.GetActionsByProcessName(false);
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.Logger.Error(ex.Message, ex);
                }
            });
        }

        /// <summary>
        /// 鼠标按键按下
        /// </summary>
        /// <param name="mouse"></param>
        /// <param name="e"></param>
        private void Mouse_ButtonDown(object mouse, EventSourceEventArgs<ButtonDown> e)
        {
            if (!Main.Main.HookSwitch)
            {
                if ((ButtonCode.Middle == e.Data.Button && MiddleDown) ||
                    (ButtonCode.X2 == e.Data.Button && X2Down) ||
                    (ButtonCode.X1 == e.Data.Button && X1Down))
                {
                    // Swallowing the press stops the target application from also seeing the
                    // middle or side click that opens the panel. Long-press-only buttons are not
                    // swallowed here, so their click still reaches the application.
                    e.Next_Hook_Enabled = false;
                    Main.HideMenu();
                }
            }

            GlobalVariable.ShowMainWindowBeforeMousePositionWindow = User32.GetWindowFromPoint(X, Y);
            RefreshCurrentApplication(User32.GetForegroundWindow());
            // The hook callback must return quickly, so the 300 ms long-press wait and the window
            // lookups run on a thread-pool task.
            Task.Run(() => MouseButton(e));
            ActionDelegate.Mouse_ButtonDown?.Invoke(mouse, e);
        }

        public void MouseButton(EventSourceEventArgs<ButtonDown> e)
        {
            var buttonCode = e.Data.Button;


            if (Main.Main.HookSwitch)
            {
                return;
            }

            // IsDrag records whether this press may belong to dragging the panel. Right clicks
            // never count. Left clicks count only on the panel or while it is pinned. Every other
            // button counts.
            if (buttonCode == ButtonCode.Right)
            {
                Main.Main.IsDrag = false;
            }
            else if (buttonCode == ButtonCode.Left)
            {
                if (!Main.Main.Topmost && Main.IsNotOnWindow())
                {
                    Main.Main.IsDrag = false;
                }
                else
                {
                    Main.Main.IsDrag = true;
                }
            }
            else
            {
                Main.Main.IsDrag = true;
            }

            // IsUp has to be cleared before the 300 ms wait. Otherwise a leftover true from the
            // previous release would make every long press look released.
            Main.Main.IsUp = false;

            bool allow = false;

            // Long-press settings are checked before plain-press settings. When both are on for
            // the same button, the long-press rule wins and a quick click does nothing.
            if ((ButtonCode.Middle == buttonCode && MiddleLongDown) ||
               (ButtonCode.X2 == buttonCode && X2LongDown) ||
               (ButtonCode.X1 == buttonCode && X1LongDown) ||
               (ButtonCode.Right == buttonCode && RightLongDown))
            {
                // A long press is detected by sleeping 300 ms on this worker thread and then
                // checking whether Mouse_ButtonUp has set IsUp. A release within 300 ms counts as
                // a short click and the panel does not open. This only works because MouseButton
                // runs through Task.Run and not on the hook thread.
                Thread.Sleep(300);
                if (!Main.Main.IsUp)
                {
                    allow = true;
                }
            }
            else if ((ButtonCode.Middle == buttonCode && MiddleDown) ||
                (ButtonCode.X2 == buttonCode && X2Down) ||
                (ButtonCode.X1 == buttonCode && X1Down))
            {
                allow = true;
            }



            if (allow)
            {
                // A pinned, visible panel stays put. Trigger buttons do not reopen or move it.
                if (Main.Main.Topmost && Main.Main.IsShow)
                {
                    return;
                }

                User32.GetWindowThreadProcessId(User32.GetForegroundWindow(), out int processId);
                GlobalVariable.CurrentWindowProcessId = processId;

                var p = Process.GetProcessById(processId);

                GlobalVariable.ForegroundWindowProcessName = p.ProcessName;
                Main.Main.CurrentApplicationName = p.ProcessName;

                if ("devenv" == p.ProcessName)
                {
                    // Inside Visual Studio a single press can arrive more than once. Only a press
                    // over 100 ms after the last accepted one opens the panel, so a second copy
                    // within 100 ms falls through and does nothing.
                    if ((DateTime.Now - DateTime).TotalMilliseconds > 100)
                    {
                        Task.Run(() =>
                        {
                            // The timestamp is updated on a worker thread, so the 100 ms window
                            // starts a little after ShowMainWindow is queued and not exactly at
                            // the press.
                            DateTime = DateTime.Now;
                            Thread.Sleep(50);
                        });
                        ShowMainWindow();
                        return;
                    }
                }
                else
                {
                    ShowMainWindow();
                    return;
                }
            }
            else if (ButtonCode.Left == buttonCode || ButtonCode.Right == buttonCode)
            {
                // Any other left or right click outside the panel may close it. The panel stays
                // open while it is pinned, being dragged, running a created action, or showing
                // registration.
                if (Main.IsNotOnWindow())
                {
                    var windowHandle = User32.GetWindowFromPoint(X, Y);
                    var className1 = new StringBuilder(256);
                    User32.GetClassName(windowHandle, className1, className1.Capacity);
                    var windowTitle = new StringBuilder(256);
                    User32.GetWindowText(windowHandle, windowTitle, windowTitle.Capacity);

                    var appName = $"{GlobalConstant.AppName}.exe";
                    // Clicks on windows whose class name contains the app's executable name are
                    // ignored unless that window has a title. This keeps clicks on the app's own
                    // untitled popups from closing the panel.
                    if (!className1.ToString().Contains(appName) || (className1.ToString().Contains(appName) && !string.IsNullOrEmpty(windowTitle.ToString())))
                    {
                        //关闭右键菜单
                        Main.HideMenu();

                        if (!Main.Main.Topmost && !Main.Main.IsDrag && Main.Main.CreateBasicActions.Count == 0 && !GlobalVariable.IsShowRegister)
                        {
                            HideMainWindow();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 鼠标按键松开
        /// </summary>
        /// <param name="mouse"></param>
        /// <param name="e"></param>
        private void Mouse_ButtonUp(object mouse, EventSourceEventArgs<ButtonUp> e)
        {
            // This releases the 300 ms long-press check in MouseButton. It is set for every
            // button, so releasing one button can cancel a long press that is pending on another.
            Main.Main.IsUp = true;
            ActionDelegate.Mouse_ButtonUp?.Invoke(mouse, e);
        }

        /// <summary>
        /// 鼠标滚轮
        /// </summary>
        /// <param name="mouse"></param>
        /// <param name="e"></param>
        private void Mouse_ButtonScroll(object mouse, EventSourceEventArgs<ButtonScroll> e)
        {
            if (!Main.Main.IsShow)
            {
                return;
            }

            // Scrolling changes the page only while the pointer is over the current-application
            // area. Elsewhere the wheel event passes through untouched.
            if (((MainWindowView)Main.View).CurrentApplication.IsMouseOver)
            {
                // The wheel event is swallowed before the suspend check, so while suspended,
                // scrolling over that area does nothing at all.
                e.Next_Hook_Enabled = false;
                if (Main.Main.HookSwitch)
                {
                    return;
                }

                if (Main.Main.CurrentApplicationActionInfos.Count > 0)
                {
                    var subMenuActionInfo = Main.Main.CurrentApplicationActionInfos.FirstOrDefault(e => e.IsSelected);
                    // While a submenu on the selected page is open, scrolling must not switch
                    // pages under it.
                    if (subMenuActionInfo?.Actions.FirstOrDefault(e => e.IsOpenMenu) != null)
                    {
                        return;
                    }
                }

                try
                {
                    var pageCount = Main.Main.CurrentApplicationActionInfos.Count;
                    // First() throws when no page is selected or the list is empty. The catch
                    // below turns that into a log entry.
                    var selectionSubPageNo = Main.Main.CurrentApplicationActionInfos.IndexOf(Main.Main.CurrentApplicationActionInfos.First(e => e.IsSelected));

                    // A positive offset (wheel up) goes to the previous page and a negative one
                    // goes to the next. It stops at the first and last page. SubPage is one-based:
                    // index 2 shows as page 3.
                    if (e.Data.Offset > 0 && selectionSubPageNo > 0)
                    {
                        selectionSubPageNo = selectionSubPageNo - 1;
                        foreach (var item in Main.Main.CurrentApplicationActionInfos)
                        {
                            item.IsSelected = false;
                        }
                        Main.Main.CurrentApplicationActionInfos[selectionSubPageNo].IsSelected = true;
                        Main.Main.SubPage = selectionSubPageNo + 1;
                    }
                    else if (e.Data.Offset < 0 && selectionSubPageNo < (pageCount - 1))
                    {
                        selectionSubPageNo = selectionSubPageNo + 1;
                        foreach (var item in Main.Main.CurrentApplicationActionInfos)
                        {
                            item.IsSelected = false;
                        }
                        Main.Main.CurrentApplicationActionInfos[selectionSubPageNo].IsSelected = true;
                        Main.Main.SubPage = selectionSubPageNo + 1;
                    }
                }
                catch (Exception ex)
                {
                    LogUtil.Logger.Error(ex.Message, ex);
                }
            }

            ActionDelegate.Mouse_ButtonScroll?.Invoke(mouse, e);
        }

        private void Mouse_EnabledChanged(object sender, EnabledChangedEventArgs e)
        {
            try
            {
                // When the mouse source is disabled, it is switched straight back on so the mouse
                // hook stays active.
                if (!e.NewValue)
                {
                    GlobalVariable.Mouse.Enabled = true;
                }
            }
            catch
            {
            }
        }

        private void MouseChord_EnabledChanged(object sender, EnabledChangedEventArgs e)
        {
            try
            {
                if (!e.NewValue)
                {
                    GlobalVariable.Mouse.Enabled = true;
                }
            }
            catch
            {
            }
        }

        private void CloseActionExecute(IKeyboardEventSource keyboard, object sender, KeyChordEventArgs e)
        {
            Main.CloseCmd();
        }

        #endregion Events

        #endregion WindowsInputAgainInitialization

        #region RefreshActionLibraryListTimer

        public void RefreshActionLibraryListTimer()
        {
            Task.Run(() =>
            {
                // The action library is loaded once at start and then refreshed every 24 hours
                // (86,400,000 ms).
                new ActionLibraryViewModel(true);

                while (true)
                {
                    try
                    {
                        // Universal actions are prefetched only while the user has no actions of
                        // their own. Entries already cached are not fetched again.
                        if (0 == new ActionInfoSqliteHelper()?.ReadFullTable().Count())
                        {
                            foreach (var item in ActionLibraryModel.ActionList.Where(e => e.Tags.Contains("Universal")).ToList())
                            {
                                Task.Run(() =>
                                {
                                    try
                                    {
                                        if (!GlobalVariable.ActionLibraryDetailInfos.ContainsKey(item.Id))
                                        {
                                            var response = ActionLibraryService.GetInstance().GetAction(item.Id);
                                            if (200 == response.Code)
                                            {
                                                GlobalVariable.ActionLibraryDetailInfos.TryAdd(item.Id, JsonUtil.ObjectToJson(response));
                                            }
                                        }

                                        FileUtil.GetCacheImage(item.Image);
                                    }
                                    catch
                                    {
                                    }
                                });
                            }
                        }

                        Thread.Sleep(86400000);
                        new ActionLibraryViewModel(true);
                    }
                    catch (Exception ex)
                    {
                        LogUtil.Logger.Error(ex.Message, ex);
                        Thread.Sleep(86400000);
                    }
                }
            });
        }

        #endregion RefreshActionLibraryListTimer

        #region IsHaveInstructionSet

        public void IsHaveInstructionSet()
        {
            // Login.IsInitializationOCR keeps the OCR handlers from being subscribed twice. It is
            // set only after setup succeeds, so a failed setup is tried again on the next call.
            if (CheckLibHepler.IsHaveInstructionSet() && CheckLibHepler.IsHavelib() && !Login.IsInitializationOCR)
            {
                InitializationOCR();
            }
        }

        #endregion IsHaveInstructionSet

        #region InitializationOCR

        private void InitializationOCR()
        {
            LogUtil.Logger.Error("InitializationOCR");
            try
            {
                // A null first argument shows the toast through the shared notifier. Otherwise the
                // toast goes to the notifier returned by GetNotifier for that argument.
                ToastHepler.ShowInfo += (e, o) =>
                {
                    if (null == e)
                    {
                        CommonUtil.ShowSuccess(o);
                    }
                    else
                    {
                        GetNotifier(e).ShowSuccess(o);
                    }
                };

                ToastHepler.ShowSuccess += (e, o) =>
                {
                    if (null == e)
                    {
                        CommonUtil.ShowSuccess(o);
                    }
                    else
                    {
                        GetNotifier(e).ShowSuccess(o);
                    }
                };

                // Warnings are shown as error toasts.
                ToastHepler.ShowWarn += (e, o) =>
                {
                    if (null == e)
                    {
                        CommonUtil.ShowError(o);
                    }
                    else
                    {
                        GetNotifier(e).ShowError(o);
                    }
                };

                FunctionHepler.IsOCRavailable += () =>
                {
                    return true;
                };

                FunctionHepler.IsTravailable += () =>
                {
                    return true;
                };

                MouseHook.Initialization();

                ScreenshotOCRCommon.ViewModels.MainWindowVM.Instance.IsBuy = false;
                ScreenshotOCRCommon.ViewModels.MainWindowVM.Instance.IsLogOn = false;

                FunctionHepler.SetInfos(LanguageUtil.CurLanuageCultureInfo, "截图OCR");

                OCRResourceDictionaryHelper.InitLogger(new OCRLoger(), true);
                FunctionHepler.ChangeOCRResourcesBasePath(GlobalConstant.OCRFilePath);
                Login.IsInitializationOCR = true;
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        #endregion InitializationOCR
    }
}
