using EfficiencyTool.Common;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Flags;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.OCRScreenshots;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Enums;
using EfficiencyTool.Control.Helpers;
using EfficiencyTool.Control.Utils;
using EfficiencyTool.Helpers;
using EfficiencyTool.Interface;
using EfficiencyTool.Models;
using EfficiencyTool.Models.Windows;
using EfficiencyTool.Utils;
using EfficiencyTool.ViewModels.Dialogs;
using EfficiencyTool.Views.Windows;
using EfficiencyTool.Event;
using ScreenshotOCRCommon;
using Stylet;
using UpdateCom;
using WindowsInput;
using WindowsInput.Events;
using WindowsInput.Events.Sources;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using EfficiencyTool.Common.Models.Params;
using System.Windows.Forms;
using EfficiencyTool.Common.Libs;
using TSMonitorCLR.Collections;
using SecurityLaunchCLR;
using EfficiencyTool.Common.Managers;
using EfficiencyTool.Common.Utils.Loggers;
using EfficiencyTool.Common.Models.Debuggers;
using EfficiencyTool.Common.Models.MouseMoveLines;
using CommonRegister;
using System.Drawing;
using EfficiencyTool.Source;
using EfficiencyTool.Common.Helpers.ActionRecorders;
using System.Windows.Forms.Integration;
using EfficiencyTool.ViewModels.Contents;
using GongSolutions.Wpf.DragDrop;
using EfficiencyTool.ActionEditor;
using EfficiencyTool.Action;
using EfficiencyTool.Models.Events;
using System.Windows.Input;
using EfficiencyTool.Write;
using EfficiencyTool.Control.Extends;
using Point = System.Windows.Point;
using EfficiencyTool.Common.Helpers.ActionLibraries;
using EfficiencyTool.Utils.Clipboards;

namespace EfficiencyTool.ViewModels.Windows
{
    /// <summary>
    /// 登录窗口
    /// </summary>
    public partial class LoginViewModel : ViewModelBase, IHandle<Dictionary<string, object>>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public LoginViewModel(Stylet.IWindowManager windowManger, IEventAggregator eventAggregator)
        {
            this.WindowManger = windowManger;
            this.EventAggregator = eventAggregator;
            this.EventAggregator.Subscribe(this);
        }
        /// <summary>
        /// 登录数据
        /// </summary>
        public LoginModel Login { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = DataService.Current.Login;
        /// <summary>
        /// 主窗口数据
        /// </summary>
        public MainWindowViewModel Main { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = DataService.Current.Main;
        /// <summary>
        /// 登录
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoginCmd()
        {
            //每次启动时加载是否显示全部子菜单栏目都关闭,刷新各个工具名称列表
            LoadDefaultConfigs(LibHelper.ConfigDBHelper.Value.GetConfigs());
            DataService.Current.IsOneClickFoldAll = false;
            DataService.Current.IsTwoClickFoldAll = false;
            DataService.Current.IsThreeClickFoldAll = false;
            if (Login.IsRegistered)
            {
                Login.Registered = true;
                Login.Login = false;
                RefreshActionLibraryListTimer();
                this.NotifierShow("已拥有场景库编辑权限!", 3);
            }
            else
            {
                Login.Login = LoginDataHelper.Value.LoginUser();
                if (!Login.Login)
                {
                    RefreshActionLibraryListTimer();
                }
            }
            this.ShowMainWindowCmd();
        }
        /// <summary>
        /// 托盘图标
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyIconCmd()
        {
            this.NotifyIconDispose();
            this.RestartNotifyIcon();
        }
        /// <summary>
        /// 显示主窗口
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowMainWindowCmd()
        {
           this.ShowMainWindow();
        }
        /// <summary>
        /// 启动/暂停监听
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetCmd()
        {
            if (Login.Registered)
            {
                // WindowsInput 低级钩子 
                if (DataService.Current.IsWindowsInputMode)
                {
                    if (InputHelper.Value.KeyboardState == WindowsInput.Events.Sources.State.Disabled)
                    {
                        InputHelper.Value.KeyboardEnable();
                    }

                    if (InputHelper.Value.MouseState == WindowsInput.Events.Sources.State.Disabled)
                    {
                        InputHelper.Value.MouseEnable();
                    }

                    NotifierShow("监听功能已重新启动");
                }
                // WindowsInput 鼠标键盘事件 
                else
                {
                    ActionListener.Hook();
                    NotifierShow("监听功能已重新启动");
                }
            }
        }
        /// <summary>
        /// 暂停/启动监听
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StopCmd()
        {
            if (Login.Registered)
            {
                // WindowsInput 低级钩子 
                if (DataService.Current.IsWindowsInputMode)
                {
                    if (InputHelper.Value.KeyboardState != WindowsInput.Events.Sources.State.Disabled)
                    {
                        InputHelper.Value.KeyboardDisable();
                    }

                    if (InputHelper.Value.MouseState != WindowsInput.Events.Sources.State.Disabled)
                    {
                        InputHelper.Value.MouseDisable();
                    }

                    NotifierShow("监听功能已暂停");
                }
                // WindowsInput 键鼠事件 
                else
                {
                    ActionListener.UnHook();
                    NotifierShow("监听功能已暂停");
                }
            }
        }
        /// <summary>
        /// 重启
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RestartCmd()
        {
            if (this.DialogMessage(new DialogParams(this)
            {
                Message = "确认重启？",
                ContentData = "即将重启应用程序。",
                SubsequentAction = DialogAction.Close
            }) == true)
            {
                return;
            }
            Login = new LoginModel();
            IconManager.Value.DisposeCache();

            DataService.Current.ActionDatas = new List<ActionData>();
            foreach (var item in DataService.Current.ActionLists)
            {
                item.ActionIds = new List<string>();
            }

            DataService.Current.ConfigDatas = new List<Config>();
            this.ActionLibraryListTimer.Interval = 3000;
            IsInstantiationMainWindow = false;

            while (ConstantManage.IsExecutionTask)
            {
                ConstantManage.IsCancellationRequested = true;
            }
            this.SetCmd();
            this.LoginCmd();
        }
        /// <summary>
        /// 退出
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void QuitCmd()
        {
            if (this.DialogMessage(new DialogParams(this)
            {
                Message = "确认退出？",
                ContentData = "即将退出应用程序。",
                SubsequentAction = DialogAction.Close
            }) == true)
            {
                return;
            }

            this.NotifyIconDispose();
            System.Windows.Application.Current.Shutdown();
        }
        /// <summary>
        /// 隐藏主窗口
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void HideMainWindow()
        {
            DataService.Current.ConfigDatas = LibHelper.ConfigDBHelper.Value.GetConfigs();

            DataService.Current.UpgradeAddRegistered = LibHelper.GetUpgradeIsAdd(0);
            DataService.Current.UpgradeBuyRegistered = LibHelper.GetUpgradeIsBuy(0);
            DataService.Current.UpgradeAddNoBuyRegistered = LibHelper.GetUpgradeIsAddNoBuy(0);
            DataService.Current.UpgradeIdentification = LibHelper.GetUpgradeIdentification(0);

            DataService.Current.SystemParameter = WindowEntity.machinecode;
            Login.UserID = WindowEntity.u;
            DataService.Current.SessionId = WindowEntity.sn;

            DataService.Current.ForegroundWindowHandle = User32.GetForegroundWindow();
            DataService.Current.Screen = System.Windows.Forms.Screen.PrimaryScreen;

            //运行起来后如有历史记录自动复合上次保存的记录
            ActionLibraryListHelper Helper = new ActionLibraryListHelper();
            Helper.Restore();

#if DEBUG
            Login.Registered = true;
            this.RefreshActionLibraryListTimer();
            GetPrimaryScreenDpi();
            this.ShowMainWindow();
#else
            this.LoginCmd();
#endif

            this.CheckUpdate();
            this.InstantiationMainWindow();
            ActionLibraryHelper.Value.Ready = true;
            LogHelper.Info(String.Format("用户音译语言:" + Language, Language));

            ActionLibraryHelper.Value.SaveActionLibraryData();
        }
        /// <summary>
        /// 显示主窗口
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowMainWindow()
        {
            if (IndividualDialog != null)
            {
                tabs.SelectedIndex = 0;
                IndividualDialog.Show();
                IndividualDialog.Activate();
                return;
            }
            else
            {
                IndividualDialog = new IndividualDialog(this);
                IndividualDialog.Show();
                tabs.SelectedIndex = 0;
                return;
            }
        }
        /// <summary>
        /// 显示主窗口
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ShowMainWindow(int x, int y)
        {

        }
        /// <summary>
        /// 检查更新
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public async void CheckUpdate()
        {
            if (KeyboardHook.Value.Check(160, 161, 81))
            {
                return;
            }
            bool registered = false;

            await Task.WhenAll(Task.Run(() =>
            {
                if (LibHelper.SecurityLaunch("EfficiencyToolDispositionManager"))
                {
                    registered = LibHelper.ConfigurationFileConfig.GetValueBool("EfficiencyStart");
                    return;
                }
                else
                {
                    if (LibHelper.SecurityLaunch("UpdateManager"))
                    {
                        registered = LibHelper.ConfigurationFileConfig.GetValueBool("UpdateStart");
                        return;
                    }
                }
            }));

            if (registered == false)
            {
                NotifierShow("[" + LibHelper.NotifierShowText(LanguageKey.ThisNoUpdateManagerInstall) + "].",
                    5, ToastNotifications.Position.Corner.BottomRight);
            }
        }
        /// <summary>
        /// 视图加载后
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnViewLoaded()
        {
            base.OnViewLoaded();
            this.HideMainWindow();
        }
        /// <summary>
        /// 获取主屏幕Dpi
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void GetPrimaryScreenDpi()
        {
            // 获取系统DPI
            DataService.Current.PrimaryScreenDpi = DpiHelper.GetScreenDPI();

            // 获取指定显示器的DPI信息
            LogHelper.Info("Windows OS screen: " + SizeTool.GetWindowsScreenSize());

            var bounds = DataService.Current.Screen.Bounds;
            var windowsRes = SizeTool.GetWindowsResolution(System.Windows.Forms.Screen.PrimaryScreen.DeviceName);
            var windowsScale = SizeTool.GetScalingWindowsResolution(System.Windows.Forms.Screen.PrimaryScreen.DeviceName);

            var screenStates = string.Format("Windows的显示分辨率:{0} 缩放后分辨率:{1} 缩放:{2}%",  windowsRes, windowsScale, (int)(windowsScale.Width / (decimal)windowsRes.Width * 100));

            LogHelper.Info($"{screenStates}");
            InputDebuggerListener.Value.Info($"{screenStates}");
        }
        /// <summary>
        /// 关闭托盘图标
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void NotifyIconDispose()
        {
        }
        /// <summary>
        /// 重启托盘图标
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RestartNotifyIcon()
        {
            GlobalMouseImage.Instance.AddCustomCursor();
            NotifyIcon ni = new NotifyIcon
            {
                Icon = SystemIcons.Information,
                Visible = true,
                Text = "效率小工具"
            };
            if (!GlobalMouseImage.Instance.enabled)
            {
                ni.Icon = SystemIcons.Information;
                BalloonMessage("最佳性能", "您的屏幕已最佳性能运行.", () => ni.Icon = SystemIcons.Information);
            }
            else
            {
                BalloonMessage("效率小工具正在运行", "效率小工具正在运行.");
            }
            ni.MouseDown += new System.Windows.Forms.MouseEventHandler(ni_MouseDown);
            void BalloonMessage(string title, string message, System.Action action = null)
            {
                ni.BalloonTipTitle = title;
                ni.BalloonTipText = message;
                ni.BalloonTipIcon = ToolTipIcon.Info;
                ni.BalloonTipClicked += (sender, e) =>
                {
                    action?.Invoke();
                };
                ni.ShowBalloonTip(10000);
            }
            void ni_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
            {
                if (e.Button == MouseButtons.Right)
                {
                    GlobalMouseImage.Instance.ToggleResetCursor(ni);
                    return;
                }
                if (e.Button == MouseButtons.Middle)
                {
                    return;
                }
                if (e.Button == MouseButtons.Left)
                {
                    ShowWindow window = new ShowWindow(false);
                    window.RefreshLanguage();
                    IndividualNotifyDialog notifyDialog = new IndividualNotifyDialog(window);
                    notifyDialog.Show();
                    return;
                }
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        /// <summary>
        /// 上下文
        /// </summary>
        /// <param name="message">data</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(Dictionary<string, object> message)
        {
            if (message == null)
            {
                return;
            }
            if (!message.ContainsKey("message"))
            {
                return;
            }
            string m = (string)message["message"];
            if (m == null)
            {
                return;
            }
            if (m == "login")
            {
                DataService.Current.MouseDelayed = 30;

                DataService.Current.SessionId = WindowEntity.sn;
                Login.UserID = WindowEntity.u;

                Login.Registered = true;
                this.RefreshActionLibraryListTimer();

                this.NotifierShow("成功获取场景库编辑权限!", 3);
            }
            else if (m == "close")
            {
                var data = message["data"];
                if (data == null)
                {
                    return;
                }
                else
                {
                    string d = (string)data;
                    if (d == "tray")
                    {
                        this.NotifyIcon.Visible = true;
                        ConstantManage.IsWindowOpen = false;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// 实例化主窗口
        /// </summary>
        /// <param name="value">值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void InstantiationMainWindow(bool value = false)
        {
            this.ShowMainWindow();
            this.ShowMainWindow();
            this.ShowMainWindow();
            this.ShowMainWindow();
            this.ShowMainWindow();

            this.ShowMainWindow();
            this.ShowMainWindow();
            this.ShowMainWindow();
            this.ShowMainWindow();
            this.ShowMainWindow();

            this.ShowMainWindow();
            this.ShowMainWindow();
            this.ShowMainWindow();
            this.ShowMainWindow();
            this.ShowMainWindow();

            this.ShowMainWindow();
            this.ShowMainWindow();
            this.ShowMainWindow();
            this.ShowMainWindow();
            this.ShowMainWindow();
        }
        /// <summary>
        /// 监听器触发时
        /// </summary>
        /// <param name="keyCode">键码</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ListenerTriggered(WindowsInput.Events.KeyCode keyCode)
        {
            var keyCodes = new List<WindowsInput.Events.KeyCode>
            {
                keyCode
            };
            ListenerActionTriggered(null, keyCodes);
        }
        /// <summary>
        /// 监听器操作触发时
        /// </summary>
        /// <param name="actionId">操作id</param>
        /// <param name="keyCodes">键码</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ListenerActionTriggered(string actionId, List<WindowsInput.Events.KeyCode> keyCodes)
        {
            ConstantManage.ListenerActionId.DeQueue(this.Id);
            if (string.IsNullOrWhiteSpace(actionId))
            {
                return;
            }
            var cfg = ConfigHelper.Value.GetValue();

            this.Excute(actionId, cfg.WaitPreviousActionFinished);
        }
        /// <summary>
        /// Windows Input 初始化
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WindowsInputInitialization()
        {
            // WindowsInput 鼠标键盘事件
            if (DataService.Current.IsWindowsInputMode == false)
            {
                ActionListener.Value.Triggered -= new EventHandler<KeyChordEventArgs>(ActionListener_TriggeredHandler);
                ActionMouseListener.Value.MouseDown -= new EventHandler<EventSourceEventArgs<ButtonDown>>(ActionMouseListener_MouseDownHandler);

                ActionListener.Value.Triggered += new EventHandler<KeyChordEventArgs>(ActionListener_TriggeredHandler);
                ActionMouseListener.Value.MouseDown += new EventHandler<EventSourceEventArgs<ButtonDown>>(ActionMouseListener_MouseDownHandler);
            }
            // WindowsInput 低级钩子
            else
            {
                InputHelper.Value.KeyboardDown -= KeyboardDown;
                InputHelper.Value.KeyboardUp -= KeyboardUp;
                InputHelper.Value.MouseMove -= MouseMove;
                InputHelper.Value.MouseDown -= MouseDown;
                InputHelper.Value.MouseUp -= MouseUp;
                InputHelper.Value.MouseScroll -= MouseScroll;
                InputHelper.Value.KeyboardEventSourceEnabledChanged -= KeyboardEventSource_EnabledChanged;
                InputHelper.Value.MouseEventSourceEnabledChanged -= MouseEventSource_EnabledChanged;

                InputHelper.Value.KeyboardDown += KeyboardDown;
                InputHelper.Value.KeyboardUp += KeyboardUp;
                InputHelper.Value.MouseMove += MouseMove;
                InputHelper.Value.MouseDown += MouseDown;
                InputHelper.Value.MouseUp += MouseUp;
                InputHelper.Value.MouseScroll += MouseScroll;
                InputHelper.Value.KeyboardEventSourceEnabledChanged += KeyboardEventSource_EnabledChanged;
                InputHelper.Value.MouseEventSourceEnabledChanged += MouseEventSource_EnabledChanged;
            }
        }
        private void ActionListener_TriggeredHandler(object a, KeyChordEventArgs s)
        {
            ActionListener_Triggered(a as IKeyboardEventSource, this, s);
        }
        private void ActionMouseListener_MouseDownHandler(object a, EventSourceEventArgs<ButtonDown> s)
        {
            MouseButton(s);
        }
        /// <summary>
        /// 重新初始化输入助手
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void WindowsInputAgainInitialization()
        {
            this.SetCmd();
            this.LoginCmd();
        }
        /// <summary>
        /// 默认数据显示
        /// </summary>
        /// <param name="configs">配置集合</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadDefaultConfigs(List<Config> configs)
        {
            #region 1.0 声明
            this.GroupNameString = "默认";
            DataService.Current.ConfigDatas = configs.AsQueryable()
                .Where(a => a.GroupValue.Equals(GroupNameString)).ToList();
            #endregion

            #region 快捷方式
            LibHelper.ConfigHelper.SetValue(ConfigKey.QuickWayInputPassword,
                ConfigHelper.Value.GetValue().QuickWayInputPassword);
            LibHelper.ConfigHelper.SetValue(ConfigKey.QuickWayNotice, ConfigHelper.
                Value.GetValue().QuickWayNotice);
            #endregion

            #region 主菜单
            LibHelper.ConfigHelper.SetValue(ConfigKey.GlobalConfig, ConfigHelper.
                Value.GetValue().GlobalConfig);
            LibHelper.ConfigHelper.SetValue(ConfigKey.Finder, ConfigHelper.
                Value.GetValue().Finder);
            LibHelper.ConfigHelper.SetValue(ConfigKey.AdvanceConfig, ConfigHelper.
                Value.GetValue().AdvanceConfig);
            LibHelper.ConfigHelper.SetValue(ConfigKey.IsWindowsInputMode, ConfigHelper.
                Value.GetValue().IsWindowsInputMode);
            LibHelper.ConfigHelper.SetValue(ConfigKey.IsDebuggerMouseMove, ConfigHelper.
                Value.GetValue().IsDebuggerMouseMove);
            LibHelper.ConfigHelper.SetValue(ConfigKey.TimeLimitMinute, ConfigHelper.
                Value.GetValue().TimeLimitMinute);
            LibHelper.ConfigHelper.SetValue(ConfigKey.LimitValue, ConfigHelper.
                Value.GetValue().LimitValue);
            LibHelper.ConfigHelper.SetValue(ConfigKey.Times, ConfigHelper.
                Value.GetValue().Times);
            LibHelper.ConfigHelper.SetValue(ConfigKey.LoopTime, ConfigHelper.
                Value.GetValue().LoopTime);
            LibHelper.ConfigHelper.SetValue(ConfigKey.AdvanceTimeSpen, ConfigHelper.
                Value.GetValue().AdvanceTimeSpen);
            #endregion

            #region 上次复合成功条件
            DataService.Current.LastRecordCompositeSuccess = LibHelper.ConfigHelper.
                Value.GetCfgValue(ConfigKey.MousePositionState);
            #endregion
        }
        /// <summary>
        /// 初始化锁定颜色数据
        /// </summary>
        /// <param name="helper">配置器</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeLockColor(ConfigSqliteHelper helper)
        {
            System.Windows.Media.Color fromColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.
                ConvertFromString(LibHelper.ConfigHelper.GetCfgValue(ConfigKey.SelectedColor));

            System.Windows.Media.Color specificColor = fromColor;

            DataService.Current.LockColor = specificColor;

            switch (LibHelper.ConfigHelper.ReadValue(false, 0, "IndividualConfig", "Transparent"))
            {
                case "1":
                    //Red RGB(220,20,69)
                    DataService.Current.LockPixelColor = new BaseStruct.SystemColor
                    {
                        A = 115,
                        R = 220,
                        G = 20,
                        B = 69
                    };
                    break;
                case "2":
                    //Yellow RGB(255,255,14)
                    DataService.Current.LockPixelColor = new BaseStruct.SystemColor
                    {
                        A = 115,
                        R = 255,
                        G = 255,
                        B = 14
                    };
                    break;
                case "3":
                    //Blue RGB(29,173,232)
                    DataService.Current.LockPixelColor = new BaseStruct.SystemColor
                    {
                        A = 115,
                        R = 29,
                        G = 173,
                        B = 232
                    };
                    break;
                case "4":
                    //Black RGB(0,0,0)
                    DataService.Current.LockPixelColor = new BaseStruct.SystemColor
                    {
                        A = 115,
                        R = 0,
                        G = 0,
                        B = 0
                    };
                    break;
                case "5":
                    //White RGB(255,255,255)
                    DataService.Current.LockPixelColor = new BaseStruct.SystemColor
                    {
                        A = 115,
                        R = 255,
                        G = 255,
                        B = 255
                    };
                    break;
                case "6":
                    //自定义颜色
                    DataService.Current.LockPixelColor = new BaseStruct.SystemColor
                    {
                        A = 115,
                        R = specificColor.R,
                        G = specificColor.G,
                        B = specificColor.B
                    };
                    break;
                default:
                    //Red RGB(220,20,69)
                    DataService.Current.LockPixelColor = new BaseStruct.SystemColor
                    {
                        A = 115,
                        R = 220,
                        G = 20,
                        B = 69
                    };
                    break;
            }

            foreach (BaseStruct.SystemColor color in DataService.Current.NotifyColors)
            {
                if (LanguageStringHelperClass.IsLanguageString(color.Date))
                {

                    color.Date = LanguageStringHelper.Value.GetStringValue(color.Date, Language) + $"({color.R},{color.G},{color.B})";
                }
            }

            foreach (BaseStruct.SystemColor color in DataService.Current.LockColors)
            {
                if (LanguageStringHelperClass.IsLanguageString(color.Date))
                {

                    color.Date = LanguageStringHelper.Value.GetStringValue(color.Date, Language) + $"({color.R},{color.G},{color.B})";
                }
            }
        }
        /// <summary>
        /// 鼠标按钮输入动作(左键双击键盘侦听)(1/5)
        /// </summary>
        /// <param name="source">源</param>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LeftDoubleClickListener(IKeyboardEventSource source, object x, KeyChordEventArgs y)
        {

        }
        /// <summary>
        /// 鼠标按钮输入动作(右键按下或抬起-键盘侦听)(2/5)
        /// </summary>
        /// <param name="e">事件</param>
        /// <param name="o">对象</param>
        /// <param name="args">参数</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RightButtonListener(IKeyboardEventSource e, object o, KeyChordEventArgs args)
        {

        }
        /// <summary>
        /// 鼠标按钮输入动作(中键按下或抬起-键盘侦听)(3/5)
        /// </summary>
        /// <param name="event">事件</param>
        /// <param name="o">对象</param>
        /// <param name="e">事件</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MiddleButtonListener(IKeyboardEventSource @event, object o, KeyChordEventArgs e)
        {

        }
        /// <summary>
        /// 低级鼠标侧键二输入动作(键盘侦听)(4/5)
        /// </summary>
        /// <param name="event">事件</param>
        /// <param name="o">对象</param>
        /// <param name="e">事件</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SideButtonListener(IKeyboardEventSource @event, object o, KeyChordEventArgs e)
        {

        }
        /// <summary>
        /// 动作侦听器 Triggered
        /// </summary>
        /// <param name="keyboard">键盘按键</param>
        /// <param name="x">任意值</param>
        /// <param name="y">任意值</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ActionListener_Triggered(IKeyboardEventSource keyboard, object x, KeyChordEventArgs y)
        {
            if (DataService.Current.IsExcuteDispose == false)
            {
                if (y.KeyChord.KeyCode != WindowsInput.Events.KeyCode.None && y.KeyChord.KeyCode != WindowsInput.Events.KeyCode.KeyPressed)
                {
                    if (ConstantManage.IsDebuggerKeyboard)
                    {
                        LibHelper.PrintListenerTriggered(y.KeyChord);
                    }
                    ConstantManage.ListenerActionId.DeQueue(this.Id);
                    var actionId = keyboard.Invoke(this.Id, y.KeyChord) as string;
                    if (string.IsNullOrWhiteSpace(actionId))
                    {
                        return;
                    }
                    if (ConstantManage.IsDebuggerKeyboard)
                    {
                        LibHelper.PrintListenerActionIdTriggered(actionId);
                    }
                    var cfg = ConfigHelper.Value.GetValue();
                    if (cfg.WaitPreviousActionFinished && ConstantManage.IsExecutionTask == true)
                    {
                        return;
                    }

                    LibHelper.ExcuteActionAsync(actionId);
                }
            }
        }
        /// <summary>
        /// 键盘按下
        /// </summary>
        /// <param name="e">事件</param>
        /// <param name="o">对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void KeyboardDown(object e, EventSourceEventArgs<KeyDown> o)
        {

        }
        /// <summary>
        /// 键盘抬起
        /// </summary>
        /// <param name="e">事件</param>
        /// <param name="o">对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void KeyboardUp(object e, EventSourceEventArgs<KeyUp> o)
        {

        }
        /// <summary>
        /// 鼠标移动事件
        /// </summary>
        /// <param name="e">事件</param>
        /// <param name="o">对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MouseMove(object e, EventSourceEventArgs<WindowsInput.Events.MouseMove> o)
        {
        }
        /// <summary>
        /// 窗口监听
        /// </summary>
        /// <param name="handle">句柄</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void WindowListener(IntPtr handle)
        {
        }
        /// <summary>
        /// 鼠标按钮按下
        /// </summary>
        /// <param name="e">事件</param>
        /// <param name="o">对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MouseDown(object e, EventSourceEventArgs<ButtonDown> o)
        {
        }
        /// <summary>
        /// 鼠标按钮抬起
        /// </summary>
        /// <param name="e">事件</param>
        /// <param name="o">对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MouseUp(object e, EventSourceEventArgs<ButtonUp> o)
        {
        }
        /// <summary>
        /// 滚轮
        /// </summary>
        /// <param name="e">事件</param>
        /// <param name="o">对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MouseScroll(object e, EventSourceEventArgs<ButtonScroll> o)
        {
        }
        /// <summary>
        /// 键盘事件源EnabledChanged
        /// </summary>
        /// <param name="e">事件</param>
        /// <param name="o">对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void KeyboardEventSource_EnabledChanged(object e, EnabledChangedEventArgs o)
        {

        }
        /// <summary>
        /// 鼠标事件源EnabledChanged
        /// </summary>
        /// <param name="e">事件</param>
        /// <param name="o">对象</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void MouseEventSource_EnabledChanged(object e, EnabledChangedEventArgs o)
        {

        }
        /// <summary>
        /// 键盘组合键侦听
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void KeyChordListener(IKeyboardEventSource e, object o, KeyChordEventArgs s)
        {

        }
        /// <summary>
        /// 鼠标按钮输入动作(左键侦听)
        /// </summary>
        /// <param name="e">事件</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MouseButton(EventSourceEventArgs<ButtonDown> e)
        {
            if (e.Data.Button == ButtonCode.Left)
            {
                if (DataService.Current.IsExcuteDispose == false)
                {
                    if (DateTime.Now < ConstantManage.left.AddMilliseconds(ConstantManage.DoubleClickCheckAddMilliseconds)) { return; }
                    ConstantManage.left = DateTime.Now;
                    if (ConstantManage.IsDebuggerKeyboard)
                    {
                        LibHelper.PrintListenerMouseButton("Left");
                    }
                    var actionId = ActionListener.Value.MouseDown?.Invoke(this.Id, MouseButtons.Left) as string;
                    if (string.IsNullOrWhiteSpace(actionId))
                    {
                        return;
                    }
                    LibHelper.ExcuteActionAsync(actionId);
                }
            }
        }
        /// <summary>
        /// 场景列表计时器
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RefreshActionLibraryListTimer()
        {
            this.ActionLibraryListTimer.Interval = 3000;
            Timeout.RemoveTimer(this.ActionLibraryListTimer);
            this.ActionLibraryListTimer.Elapsed += (_d, _args) =>
            {
                if (this.IsTimeout())
                {
                    NotifierShow("場景守護程式失敗.");
                    return;
                }
                this.ActionLibraryList = ActionLibraryHelper.Value.GetActionLibraryData(false);
                Timeout.RemoveTimer(this.ActionLibraryListTimer);
                if (this.ActionLibraryList != null && ActionLibraryList.ActionLibraryInfos != null && ActionLibraryList.ActionLibraryInfos.Count > 0)
                {
                    if (this.IsInstantiationMainWindow == false)
                    {
                        InstantiationMainWindow();
                    }
                }
            };
            this.ActionLibraryList = ActionLibraryHelper.Value.GetActionLibraryData(false);
            this.ActionLibraryListTimer.Start();
        }
        /// <summary>
        /// 是否具有指令集
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void IsHaveInstructionSet()
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializationOCR()
        {
            try
            {
                var ocr = ConfigHelper.Value.ReadMachineValue(false, @"OCRInfo", @"Value");

                if (ocr == "0".Encrypt() || string.IsNullOrWhiteSpace(ocr))
                {
                    ConstantManage.IsOCRAccess = false;
                    return;
                }

                if (!ocr.Decrypt().Equals("False"))
                {
                    var screenshot = new OCRScreenshot();
                    DataService.Current.OCRRegion = new BaseStruct.SystemAnyValue
                    {
                        X = screenshot.X,
                        Y = screenshot.Y,
                        Width = screenshot.Width,
                        Height = screenshot.Height,
                    };
                    ConstantManage.IsOCRAccess = true;
                }
                else
                {
                    ConstantManage.IsOCRAccess = false;
                }
            }
            catch
            {
                ConstantManage.IsOCRAccess = false;
            }
        }
        /// <summary>
        /// 指令集
        /// </summary>
        /// <returns>x</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool CheckInstructionSet()
        {
            if (Login == null || Login.UserID == null)
            {
                return true;
            }

            return true;
        }
        /// <summary>
        /// 皮肤
        /// </summary>
        /// <returns>x</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool InitializeSkin()
        {
            var skinDark = ResourceHelper.FindResource("MaterialDesignSkinDark") as ResourceDictionary;
            var skinLight = ResourceHelper.FindResource("MaterialDesignSkinLight") as ResourceDictionary;
            DataService.Current.Skin = BaseStruct.SkinType.Light;
            return true;
        }
        /// <summary>
        /// 关于
        /// </summary>
        /// <param name="window">窗口</param>
        /// <param name="effectivePeriod">有效期</param>
        /// <param name="iconType">图标类型</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowAbout(Window window, string effectivePeriod, IconType iconType)
        {
            Dialog dialog = new Dialog();
            if (dialog.LicenseKeyValid(DataService.Current.LicenseKey.Decrypt(), effectivePeriod, out string date))
            {
                new FrameworkDialog(window, 550, 340, "感謝您使用效率小工具.", $"服務到期 {date} 天", iconType,
               () =>
               {
                   ShellHelper.Open(@"https://docs.example/feedback");
               });
            }
            else
            {
                new FrameworkDialog(window, 550, 340, "感謝您使用效率小工具.", "感謝您使用效率小工具。请问有问题或者建议欢迎发私讯给我哦！", iconType,
               () =>
               {
                   ShellHelper.Open(@"https://docs.example/feedback");
               });
            }
        }
        /// <summary>
        /// 工具热键
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RegisterToolHotKeys()
        {
            var openWebsiteHotKey = ConfigHelper.Value.ReadMachineValue(true, StringHelper.ConfigKeys, StringHelper.OpenWebsite);
            var lockPixelColorHotKey = ConfigHelper.Value.ReadMachineValue(true, StringHelper.ConfigKeys, StringHelper.LockPixelColor);
            var narratorHotKey = ConfigHelper.Value.ReadMachineValue(true, StringHelper.ConfigKeys, StringHelper.Narrator);
            var handle = new WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle;
            if (!RegisterHotKey(handle, HOTKEY_ID, MOD_ALT | MOD_CTRL, 0xC0))
            {
                switch (narratorHotKey)
                {
                    case "Oem3":
                        new Dialog().ConfigurationSingle(ConfigKey.Narrator.ToString(), ModifierKeysHotKey.None, Key.Oem3);
                        break;
                    case "F5":
                        new Dialog().ConfigurationSingle(ConfigKey.Narrator.ToString(), ModifierKeysHotKey.None, Key.F5);
                        break;
                    case "F6":
                        new Dialog().ConfigurationSingle(ConfigKey.Narrator.ToString(), ModifierKeysHotKey.None, Key.F6);
                        break;
                    case "F7":
                        new Dialog().ConfigurationSingle(ConfigKey.Narrator.ToString(), ModifierKeysHotKey.None, Key.F7);
                        break;
                }
            }

            if (!RegisterHotKey(handle, HOTKEY_ID, MOD_ALT | MOD_CTRL, 0xC1))
            {
                switch (lockPixelColorHotKey)
                {
                    case "Oem3":
                        new Dialog().ConfigurationSingle(ConfigKey.LockPixelColor.ToString(), ModifierKeysHotKey.None, Key.Oem3);
                        break;
                    case "F5":
                        new Dialog().ConfigurationSingle(ConfigKey.LockPixelColor.ToString(), ModifierKeysHotKey.None, Key.F5);
                        break;
                    case "F6":
                        new Dialog().ConfigurationSingle(ConfigKey.LockPixelColor.ToString(), ModifierKeysHotKey.None, Key.F6);
                        break;
                    case "F7":
                        new Dialog().ConfigurationSingle(ConfigKey.LockPixelColor.ToString(), ModifierKeysHotKey.None, Key.F7);
                        break;
                }
            }

            if (!RegisterHotKey(handle, HOTKEY_ID, MOD_ALT | MOD_CTRL, 0xC2))
            {
                switch (openWebsiteHotKey)
                {
                    case "Oem3":
                        new Dialog().ConfigurationSingle(ConfigKey.OpenWebsite.ToString(), ModifierKeysHotKey.None, Key.Oem3);
                        break;
                    case "F5":
                        new Dialog().ConfigurationSingle(ConfigKey.OpenWebsite.ToString(), ModifierKeysHotKey.None, Key.F5);
                        break;
                    case "F6":
                        new Dialog().ConfigurationSingle(ConfigKey.OpenWebsite.ToString(), ModifierKeysHotKey.None, Key.F6);
                        break;
                    case "F7":
                        new Dialog().ConfigurationSingle(ConfigKey.OpenWebsite.ToString(), ModifierKeysHotKey.None, Key.F7);
                        break;
                }
            }

            ComponentDispatcher.ThreadPreprocessMessage += (ref MSG msg, ref bool handler) =>
            {
                if (msg.wParam != IntPtr.Zero && PreviewKeyDown(msg.wParam.ToInt32()))
                {
                    handler = true;
                }
            };
        }
        /// <summary>
        /// Core关闭主窗口
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ToggleCoreWindow()
        {
            if (DataService.Current.IsExecuteActivate == true)
            {
                ShowWindow(ConstantManage.CoreWindow.Handle, 9);
            }
            else
            {
                ShowWindow(ConstantManage.CoreWindow.Handle, 0);
            }
        }
        /// <summary>
        /// Core自动修改
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AutoModifyCore()
        {
        }
        /// <summary>
        /// Core切换场景标题
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SwitchActionLibraryTitle()
        {
            switch (LibHelper.ConfigHelper.ReadValue(false, 0, "IndividualConfig", "ActionLibraryState"))
            {
                case "1":
                    ActionLibraryName = Libs.Read(7);
                    ActionLibraryAuthor = Libs.AddonGet(EligibleTypes.HarlemShoot);
                    ActionLibraryDescribe = Libs.GetLanguageText(LanguageKey.ActionLibraryDescribe);
                    ActionLibraryVersions = LanguageHelper.GetLanguageText(LanguageKey.ActionLibraryVersions);
                    ActionLibraryAnnotations = "";
                    break;
                case "2":
                    ActionLibraryName = Libs.Read(16);
                    ActionLibraryAuthor = Libs.Def(-1, 7, Libs.readpoint());
                    ActionLibraryDescribe = Libs.GetLanguageText(LanguageKey.ActionLibraryDescribe);
                    ActionLibraryVersions = LanguageHelper.GetLanguageText(LanguageKey.ActionLibraryVersions);
                    ActionLibraryAnnotations = "";
                    break;
                case "3":
                    ActionLibraryName = Libs.Read(23);
                    ActionLibraryAuthor = Libs.Def(-1, 8, Libs.readpoint());
                    ActionLibraryDescribe = Libs.GetLanguageText(LanguageKey.ActionLibraryDescribe);
                    ActionLibraryVersions = LanguageHelper.GetLanguageText(LanguageKey.ActionLibraryVersions);
                    ActionLibraryAnnotations = "";
                    break;
                default:
                    ActionLibraryName = Libs.Read(7);
                    ActionLibraryAuthor = Libs.AddonGet(EligibleTypes.HarlemShoot);
                    ActionLibraryDescribe = Libs.GetLanguageText(LanguageKey.ActionLibraryDescribe);
                    ActionLibraryVersions = LanguageHelper.GetLanguageText(LanguageKey.ActionLibraryVersions);
                    ActionLibraryAnnotations = "";
                    break;
            }
            SelectedCategory = DataService.Current.ActionCategory.Embellish();
        }
        /// <summary>
        /// Core切换场景
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SwitchActionList()
        {
            DataService.Current.ActionLists.SaveActionListById(DataService.Current.ActionLists.FirstOrDefault(a =>
                a.LocationId.Equals(DataService.Current.ActionList.FirstOrDefault().LocationId)).LocationId);
            CategoryChange(DataService.Current.ActionCategory);
        }
        /// <summary>
        /// 场景列表1 DragDropped
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActionList1DragDropped(object e, KeyChordEventArgs o)
        {
        }
        /// <summary>
        /// 场景列表1 PreviewKeyDown
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActionList1PreviewKeyDown(object e, KeyChordEventArgs o)
        {
        }

        /// <summary>
        /// 场景列表1 MouseDoubleClick
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActionList1MouseDoubleClick(object e, KeyChordEventArgs o)
        {

        }
        /// <summary>
        /// 场景列表2 DragDropped
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActionList2DragDropped(object e, KeyChordEventArgs o)
        {
        }
        /// <summary>
        /// 场景列表2 PreviewKeyDown
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActionList2PreviewKeyDown(object e, KeyChordEventArgs o)
        {
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveAndSwitchActionList()
        {
            DataService.Current.ActionLists.SaveActionListById(DataService.Current.ActionLists.FirstOrDefault(a =>
                a.LocationId.Equals(DataService.Current.ActionList.FirstOrDefault().LocationId)).LocationId);
            CategoryChange(DataService.Current.ActionCategory);
        }
        /// <summary>
        /// 软件更新
        /// </summary>
        /// <param name="window">窗口</param>
        /// <param name="next">下个方法</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateSoftware(Window window, string next)
        {
            if (LibHelper.SecurityLaunch("UpdateManager"))
            {
                LibHelper.ConfigurationFileConfig.SetValue(StringHelper.UPGRADE + (NumConfig.NUM_0), StringHelper.CHECK_UPGRADE);
                LibHelper.ConfigurationFileConfig.SetValue(StringHelper.UPGRADE + (NumConfig.NUM_1), "");
                Command.CheckForUpdate(baseDirectoryUpgrade);
                NotifierShow("软体更新触发成功.");
            }
            else
            {
                Checked.Hide();
                NotifierShow($"更新触发失败,请前往 {DataService.Current.BrowserExecute} 重新下载.");
            }
        }
        /// <summary>
        /// 重新触发软件更新
        /// </summary>
        /// <param name="window">窗口</param>
        /// <param name="next">下个方法</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RetryUpdateSoftware(Window window, string next)
        {
            if (LibHelper.SecurityLaunch("UpdateManager"))
            {
                LibHelper.ConfigurationFileConfig.SetValue(StringHelper.UPGRADE + (NumConfig.NUM_0), StringHelper.CHECK_UPGRADE);
                LibHelper.ConfigurationFileConfig.SetValue(StringHelper.UPGRADE + (NumConfig.NUM_1), "");
                Command.CheckForUpdate(baseDirectoryUpgrade);
                NotifierShow("软体更新触发成功.");
            }
            else
            {
                Checked.Hide();
                NotifierShow($"更新触发失败,请前往 {DataService.Current.BrowserExecute} 重新下载.");
            }
        }
        /// <summary>
        /// 软件安装更新
        /// </summary>
        /// <param name="window">窗口</param>
        /// <param name="next">下个方法</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InstallUpdate(Window window, string next)
        {
            if (LibHelper.SecurityLaunch("UpdateManager"))
            {
                ShowMainWindow();
            }
            else
            {
                Checked.Hide();
                NotifierShow($"更新触发失败,请前往 {DataService.Current.BrowserExecute} 重新下载.");
            }
        }
    }
}
