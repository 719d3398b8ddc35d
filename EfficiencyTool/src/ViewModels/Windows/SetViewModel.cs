/*
 * Drives the settings window. The constructor subscribes to its aggregator channel, opens the
 * general page and reports saved usage settings on a background task. MenuCmd builds each page
 * view model lazily and caches it in Set.Contents, so switching back reuses the same instance and
 * its state. Closing is refused while the pop-up page holds a hotkey that VerifyHotKey rejects.
 * Once closed, the window unsubscribes and notifies the main window. Incoming ShowError messages
 * become localized error notifications.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.WinApis;
using EfficiencyTool.Control.Extends;
using EfficiencyTool.Models.Windows;
using EfficiencyTool.ViewModels.UserControls;
using Stylet;

namespace EfficiencyTool.ViewModels.Windows
{
    public class SetViewModel : ViewModelBase, IHandle<Dictionary<string, object>>
    {
        #region 变量

        /// <summary>
        /// 设置数据模型
        /// </summary>
        private SetModel _Set;

        #endregion 变量

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public SetViewModel()
        {
            // 初始化数据模型
            this.Set = new SetModel();

            // 订阅消息
            EventAggregator.Subscribe(this, EventAggregatorToken.SetViewModelToken);

            // 设置默认显示的用户控件
            MenuCmd("GeneralSet");

            // 发送统计请求
            Task.Run(() =>
            {
                // This runs after MenuCmd has created the GeneralSetViewModel, and each of the two
                // background tasks reads the config table on its own.
                UploadGA();
            });
        }

        #endregion 构造函数

        #region 属性

        /// <summary>
        /// 设置数据模型
        /// </summary>
        public SetModel Set
        {
            get { return this._Set; }
            set
            {
                if (Equals(this._Set, value))
                {
                    return;
                }

                this._Set = value;
                OnPropertyChanged();
            }
        }

        #endregion 属性

        #region 命令

        /// <summary>
        /// 一级菜单命令
        /// </summary>
        /// <param name="key">用户控件键</param>
        public void MenuCmd(string key)
        {
            // Only the first request for a key creates its page; later requests reuse the cached
            // view model.
            if (!this.Set.Contents.ContainsKey(key))
            {
                // Only "GeneralSet" and "PopUp" create pages; any other uncached key reaches the
                // lookup below without an entry.
                if (Equals("GeneralSet", key))
                {
                    this.Set.Contents.Add(key, new GeneralSetViewModel());
                }
                else if (Equals("PopUp", key))
                {
                    var popUpViewModel = new PopUpViewModel();
                    // The handle is copied once, at creation, so the cached page keeps the value
                    // WindowHandle had when it was first opened.
                    popUpViewModel.WindowHandle = this.WindowHandle;

                    this.Set.Contents.Add(key, popUpViewModel);
                }
            }

            this.Set.Content = this.Set.Contents[key];
        }

        /// <summary>
        /// 关闭窗体方法
        /// </summary>
        public override void ClosedCmd()
        {
            // Only forwards to the base implementation.
            base.ClosedCmd();
        }

        /// <summary>
        /// 最小化
        /// </summary>
        public void MinCmd()
        {
            this.Set.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// 置顶窗体
        /// </summary>
        public void SetForegroundWindow()
        {
            Execute.Dispatcher.Send(() =>
            {
                // Dispatcher.Send runs the call on the UI thread. View must be a Window for the
                // cast, and WindowInteropHelper supplies its native handle for the User32 call.
                User32.SetForegroundWindow(new WindowInteropHelper((Window)this.View).Handle);
            });
        }

        #endregion 命令

        #region 方法

        /// <summary>
        /// 统计GA
        /// </summary>
        public void UploadGA()
        {
            // 发送帐号登录和启动程序使用监控数据
            var configHelper = new ConfigSqliteHelper();
            var configs = configHelper.ReadFullTable();
            // Every AutoStart row whose value is exactly "True" triggers a report, so two such
            // rows would report twice.
            foreach (var config in configs)
            {
                if (Equals(config.Key, $"{ConfigKey.AutoStart}"))
                {
                    if (Equals("True", config.Value))
                    {
                        this.AsynSend("Set_Up", "Auto_Start", "");
                    }
                }
            }

            // 发送快捷方式使用监控数据
            var mouseList = new List<string>();
            // Each enabled mouse trigger adds its ConfigKey name. For example, with MiddleDown and
            // X2Down enabled the label becomes "MiddleDown | X2Down".
            if (ViewModelBase.MiddleDown)
            {
                mouseList.Add($"{ConfigKey.MiddleDown}");
            }
            if (ViewModelBase.MiddleLongDown)
            {
                mouseList.Add($"{ConfigKey.MiddleLongDown}");
            }
            if (ViewModelBase.RightLongDown)
            {
                mouseList.Add($"{ConfigKey.RightLongDown}");
            }
            if (ViewModelBase.X1Down)
            {
                mouseList.Add($"{ConfigKey.X1Down}");
            }
            if (ViewModelBase.X1LongDown)
            {
                mouseList.Add($"{ConfigKey.X1LongDown}");
            }
            if (ViewModelBase.X2Down)
            {
                mouseList.Add($"{ConfigKey.X2Down}");
            }
            if (ViewModelBase.X2LongDown)
            {
                mouseList.Add($"{ConfigKey.X2LongDown}");
            }
            // Nothing is sent when no mouse trigger is enabled.
            if (mouseList.Count > 0)
            {
                this.AsynSend("Set_Up", "Call_Out_Mouse", string.Join(" | ", mouseList));
            }
            // The keyboard report is sent only when a hotkey string is set, independently of the
            // mouse report.
            if (!string.IsNullOrEmpty(ViewModelBase.HotKey))
            {
                this.AsynSend("Set_Up", "Call_Out_Keyboard", ViewModelBase.HotKey);
            }
        }

        #endregion 方法

        #region 重写

        /// <summary>
        /// CanClose重写
        /// </summary>
        /// <returns></returns>
        public override Task<bool> CanCloseAsync()
        {
            // If the pop-up page was never opened there is nothing to validate, and closing is
            // allowed.
            if (this.Set.Contents.ContainsKey("PopUp"))
            {
                if (this.Set.Contents["PopUp"] is PopUpViewModel popUpViewModel)
                {
                    // The window closes only if VerifyHotKey accepts the hotkey currently held in
                    // the pop-up model.
                    return Task.FromResult(popUpViewModel.VerifyHotKey(popUpViewModel.PopUp.HotKey));
                }
            }

            return Task.FromResult(true);
        }

        /// <summary>
        /// 关闭时取消订阅
        /// </summary>
        /// <param name="previousState"></param>
        /// <param name="newState"></param>
        protected override void OnStateChanged(ScreenState previousState, ScreenState newState)
        {
            base.OnStateChanged(previousState, newState);
            // Only the transition to Closed unsubscribes, so other state changes keep the
            // subscription.
            if (Equals(ScreenState.Closed, newState))
            {
                // 取消订阅
                EventAggregator.Unsubscribe(this, EventAggregatorToken.SetViewModelToken);

                var data = new Dictionary<string, object> { { "SetClosed", null } };
                // Sent after unsubscribing; the payload is only the SetClosed key with a null
                // value.
                EventAggregator.Publish(data, EventAggregatorToken.MainWindowViewModelToken);
            }
        }

        /// <summary>
        /// 处理订阅的消息
        /// </summary>
        /// <param name="message">消息内容</param>
        public void Handle(Dictionary<string, object> message)
        {
            foreach (var item in message)
            {
                // Every entry is examined, and keys other than ShowError are ignored.
                switch (item.Key)
                {
                    case "ShowError":
                        // The value is used as a language key; a null value makes ToString throw
                        // NullReferenceException.
                        this.ShowError(item.Value.ToString());
                        break;
                }
            }
        }

        #region 通知消息

        /// <summary>
        /// 显示错误通知
        /// </summary>
        /// <param name="key"></param>
        public void ShowError(string key)
        {
            // The key is resolved to localized text before the notifier shows it.
            this.Notifier.ShowError(LanguageUtil.GetValue(key));
        }
        #endregion 通知消息

        #endregion 重写
    }
}
