namespace EfficiencyTool
{
    using BugSplat;
    using EfficiencyTool.Common.Enums;
    using EfficiencyTool.Common.Extends;
    using EfficiencyTool.Common.GA;
    using EfficiencyTool.Common.Helpers;
    using EfficiencyTool.Common.Models;
    using EfficiencyTool.Common.Models.Constants;
    using EfficiencyTool.Common.Models.Structs;
    using EfficiencyTool.Common.Models.Variables;
    using EfficiencyTool.Common.Utils;
    using EfficiencyTool.Common.WinApis;
    using EfficiencyTool.Control.Controls;
    using EfficiencyTool.Control.Utils;
    using log4net;
    using Microsoft.Win32;
    using Microsoft.WindowsAPICodePack.Shell;
    using Stylet;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;
    using TSMonitorCLR;

    public class App : Application
    {
        private Mutex mutexApp;
        private bool _contentLoaded;
        private readonly string version;
        private readonly string softName;
        private bool isFirst = true;
        public App()
        {
            try
            {
                Directory.SetCurrentDirectory(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location));

                InitializeLocalDatabase();

                DeleteFile();

                LanguageUtil.SetCurrentLanguage(LanguageUtil.GetCurrentLanguage(), false);

                GlobalVariable.Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

                Screenshot.Snapped += ScreenshotEvent.Snapped;

                SingleSoftware();

                if (GlobalVariable.MutexResult)
                {
                    return;
                }

                version = Assembly.GetEntryAssembly().GetName().Version.ToString(4);
                softName = "EfficiencyTool";
                System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false;
                LogUtil.Logger.Info("pc info version: " + version);
                GAHelper.SetAppVersion(version);

                DispatcherUnhandledException += UIDispatcherUnhandledException;
                AppDomain.CurrentDomain.UnhandledException += OnAppDomainUnhandledException;
                TaskScheduler.UnobservedTaskException += OnTaskSchedulerUnobservedTaskException;
                System.Windows.Forms.Application.SetUnhandledExceptionMode(System.Windows.Forms.UnhandledExceptionMode.CatchException);
                System.Windows.Forms.Application.ThreadException += OnThreadException;
                SystemEvents.UserPreferenceChanging += OnUserPreferenceChanging;
                SystemEvents.PaletteChanged += OnPaletteChanged;
                SystemEvents.DisplaySettingsChanged += OnDisplaySettingsChanged;
                SystemEvents.PowerModeChanged += OnPowerModeChanged;
                SystemEvents.SessionSwitch += OnSessionSwitch;
                SystemEvents.SessionEnding += OnSessionEnding;

                BugSplatRegister();

                Task.Factory.StartNew(() =>
                {
                    try
                    {
                        _ = MonitorHelper.StartMonitorExe("UA-XXXXXXXXX-X", GlobalConstant.AppName, Assembly.GetEntryAssembly().GetName().Version.ToString(4), GAHelper.GetDimension());
                    }
                    catch
                    {
                    }
                }, TaskCreationOptions.LongRunning);
            }
            catch (Exception e)
            {
                LogUtil.Logger.Error(e.Message, e);
            }
        }

        private void StartMonitor()
        {
            string dimension = GAHelper.GetDimension();
            _ = MonitorHelper.StartMonitorExe("UA-XXXXXXXXX-X", softName, version, dimension);
        }

        private void BugSplatRegister()
        {
            CrashReporter.Init("your-bugsplat-database", softName, version);
            CrashReporter.QuietMode = true;
            CrashReporter.ExitOnError = false;
            CrashReporter.exceptionHandled += CrashReporter_exceptionHandled;
            CrashReporter.AdditionalFiles = new List<string>(Directory.GetFiles(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "Logs"), "*.*", SearchOption.AllDirectories));
        }

        private void CrashReporter_exceptionHandled(Exception e)
        {
        }

        private void AppStartup(object sender, StartupEventArgs e)
        {
        }

        private void UIDispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Exception exception = e.Exception;
            if (null != exception)
            {
                LogUtil.Logger.Error("UI线程异常:" + exception.Message, exception);
            }

            if (e.Exception is ShellException)
            {
                e.Handled = true;
                return;
            }

            CrashReporter.DispatcherUnhandledExceptionHandler(sender, e);
            ShowAppCrash();
        }

        private void OnAppDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exception = e.ExceptionObject as Exception;
            if (null != exception)
            {
                LogUtil.Logger.Error("非UI线程异常:" + exception.Message, exception);
            }

            CrashReporter.AppDomainUnhandledExceptionHandler(sender, e);
            ShowAppCrash();
        }

        private void OnTaskSchedulerUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            Exception exception = e.Exception;
            if (null != exception)
            {
                LogUtil.Logger.Error("Task线程异常:" + exception.Message, exception);
            }

            e.SetObserved();
            CrashReporter.TaskSchedulerUnobservedTaskExceptionHandler(sender, e);
            ShowAppCrash();
        }

        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            LogUtil.Logger.Error(e.Exception.Message, e.Exception);
            Environment.Exit(-1);
        }

        private void ShowAppCrash()
        {
            if (isFirst)
            {
                isFirst = false;
                Execute.OnUIThreadSync(() => ViewModelBase.WindowManger.ShowMessageBox(LanguageUtil.GetValue(LanguageKey.AppCrash), string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxResult.None, null, null, null));
                GAHelper.SyncSend("CrashRate", "Crash_Count", "Null");
                NotifyIconDispose();
            }
        }

        private static void OnUserPreferenceChanging(object sender, UserPreferenceChangingEventArgs e)
        {
        }

        private static void OnPaletteChanged(object sender, EventArgs e)
        {
        }

        private static void OnDisplaySettingsChanged(object sender, EventArgs e)
        {
            Dictionary<string, object> token = new()
            {
                { "GetPrimaryScreenDpi", null },
            };

            ViewModelBase.EventAggregator.Publish(token, EventAggregatorToken.LoginViewModelToken);
            InstantiationMainWindow(false);
        }

        private void OnPowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            switch (e.Mode)
            {
                case PowerModes.Resume:
                    InstantiationMainWindow(true);
                    break;
            }
        }

        private void OnSessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            if (Equals(SessionSwitchReason.SessionLock, e.Reason))
            {
                GAHelper.AsynSend("Users", "Switch_User", string.Empty);
                CommonUtil.NotifierDispose();
            }

            if (Equals(SessionSwitchReason.SessionUnlock, e.Reason))
            {
                InstantiationMainWindow(true);
            }
        }

        private void OnSessionEnding(object sender, SessionEndingEventArgs e)
        {
            SessionEndReasons reason = e.Reason;
            if (reason == SessionEndReasons.SystemShutdown)
            {
                GAHelper.AsynSend("CrashRate", "Close", DateTime.Now.ToString("HH"));
            }
        }

        private static void InstantiationMainWindow(bool value)
        {
        }

        public void NotifyIconDispose()
        {
            Dictionary<string, object> token = new()
            {
                { "NotifyIconDispose", null },
            };

            ViewModelBase.EventAggregator.Publish(token, EventAggregatorToken.LoginViewModelToken);
        }

        private void SingleSoftware()
        {
            Thread.Sleep(1500);
            mutexApp = new Mutex(true, GlobalConstant.AppName, out bool result);
            if (!result)
            {
                GlobalVariable.MutexResult = true;
                Thread thread = new(() =>
                {
                    _ = ViewModelBase.WindowManger.ShowMessageBox(LanguageUtil.GetValue(LanguageKey.SoftwareRunning), string.Empty, MessageBoxButton.OK, MessageBoxImage.Warning, MessageBoxResult.None, MessageBoxResult.None, null, null, null);
                    _ = CommonUtil.ShowSuccess(LanguageKey.OpenMainWindow);
                    IntPtr hWnd = User32.FindWindow(null, GlobalConstant.AppName);
                    COPYDATASTRUCT cds = new()
                    {
                        dwData = (IntPtr)100,
                        lpData = "ShowMainWindow",
                        cbData = ("ShowMainWindow".Length + 1),
                    };

                    _ = User32.SendMessage(hWnd, User32.WM_COPYDATA, 0, ref cds);
                    Thread.Sleep(1000);
                    Dictionary<string, object> token = new()
                    {
                        { "NotifyIconDispose", null },
                    };

                    ViewModelBase.EventAggregator.Publish(token, EventAggregatorToken.LoginViewModelToken);
                    Environment.Exit(0);
                });
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();
            }
        }

        private void InitializeLocalDatabase()
        {
            new ActionInfoSqliteHelper().CreateTable();
            new ConfigSqliteHelper().CreateTable();
            new UsedActionRecordSqLiteHelper().CreateTable();
            new GlobalStateInfoSqliteHelper().CreateTable();
        }

        private void DeleteFile()
        {
            try
            {
                if (Directory.Exists(GlobalConstant.ImageFilePath))
                {
                    Directory.Delete(GlobalConstant.ImageFilePath, true);
                }
            }
            catch
            {
            }
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }

            _contentLoaded = true;
            Uri resourceLocater = new("/EfficiencyTool;component/app.xaml", UriKind.Relative);
            LoadComponent(this, resourceLocater);
        }

        [STAThread]
        public static void Main()
        {
            App app = new();
            app.InitializeComponent();
            _ = app.Run();
        }
    }
}
