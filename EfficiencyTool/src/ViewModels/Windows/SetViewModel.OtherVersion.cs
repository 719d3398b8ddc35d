/*
 * Drives the settings window, whose SetModel holds the page shown in ActiveUc. Menu keys resolve a
 * page view model from the IoC container. Dictionary messages received through Stylet's IHandle
 * reload or rebuild the page. Closing waits for the close animation before allowing it. A second
 * class, SimulateKeysViewModel, wraps one input-order item and closes either keeping it on save or
 * clearing it on cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EfficiencyTool.CommonLib.DataConverter;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.StaticXmlModel;
using EfficiencyTool.Helper.EventHandler;
using EfficiencyTool.Models.Windows;
using EfficiencyTool.Models.Windows.Others;
using YYYExtends;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.ViewModels.UserControls;
using EfficiencyTool.Common.Win32Apis;
using EfficiencyTool.Common.Config;
using Microsoft.WindowsAPICodePack.Dialogs;
using System.ComponentModel;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.ViewModels.UserControls.Sets;

namespace EfficiencyTool.ViewModels.Windows
{
    /// <summary>
    /// 设置 视图模型
    /// </summary>
    public partial class SetViewModel : ViewModelBase, Stylet.IHandle<Dictionary<string, object>>
    {
        #region 属性

        /// <summary>
        /// Shared by the menu, message and error handlers; each one writes ActiveUc on it.
        /// </summary>
        private SetModel _set;

        public SetModel Set
        {
            get => this._set;
            set
            {
                this._set = value;
                this.NotifyOfPropertyChange();
            }
        }

        #endregion

        #region 构造函数

        public SetViewModel()
        { }

        #endregion

        #region 命令

        /// <summary>
        /// Unknown keys leave the current page in place; the keys are matched exactly, including
        /// "HetKeySet".
        /// </summary>
        public void MenuCmd(string key)
        {
            switch (key)
            {
                case "General":
                    this.Set.ActiveUc = this.IoC.Get<GeneralSetViewModel>();
                    break;

                case "ActionSet":
                    this.Set.ActiveUc = this.IoC.Get<ActionSetViewModel>();
                    break;

                case "HetKeySet":
                    this.Set.ActiveUc = this.IoC.Get<HetKeySetViewModel>();
                    break;

                case "PathSet":
                   this.Set.ActiveUc = this.IoC.Get<PathSetViewModel>();
                    break;
            }
        }

        /// <summary>
        /// 窗体关闭
        /// </summary>
        public override void ClosedCmd()
        {
        }

        public void MinCmd()
        {
            // Assumes the attached View is a Window; CastTo is used on it here and in
            // SetForegroundWindow.
            this.View.CastTo<Window>().WindowState = WindowState.Minimized;
        }

        public void SetForegroundWindow()
        {
            this.View.CastTo<Window>().Activate();
        }

        public void UploadGA()
        {
            this.WriteLog("试图上传GoogleAnalytics，你可以在关闭设置页面后重试上传。如果依旧失败请“联系我们”以告诉我们此事。");
            // The log line is written before the upload is requested, so it appears whether or not
            // the upload works.
            GAHelper.Ins.QueryUploadGA();
        }

        #endregion

        #region 窗体打开前关闭前

        /// <summary>
        /// Window.Closing
        /// </summary>
        /// <returns></returns>
        public override async Task<bool> CanCloseAsync()
        {
            // The wait scales with the animation setting: a CloseTime of 10 passes 350 to Delay
            // before closing is allowed.
            await this.Delay(Set.WindowAnimation.CloseTime * 35); // 等待关闭动画
            return true;
        }

        #endregion

        protected override void OnStateChanged(Stylet.ScreenState previousState, Stylet.ScreenState newState)
        {
            base.OnStateChanged(previousState, newState);
        }

        /// <summary>
        /// Only the first key of the message is read, so extra keys are ignored, and First throws
        /// on an empty dictionary.
        /// </summary>
        public void Handle(Dictionary<string, object> message)
        {
            var keys = message.Keys.First();
            switch (keys)
            {
                case "RefreshListBoxSourceSearch":
                    // Clearing ActiveUc first makes the next assignment a change from null, so the
                    // page is re-bound even if the container returns the same instance.
                    this.Set.ActiveUc = null;
                    this.Set.ActiveUc = this.IoC.Get<ActionSetViewModel>();
                    break;

                case "RefreshAction":
                    this.Set.ActiveUc = null;
                    this.Set.ActiveUc = this.IoC.Get<ActionSetViewModel>();
                    break;

                case "UpgradeHotKeyChanged":
                    // Replaces the whole model, so InitSet must run next to fill it before the
                    // hot-key page is selected.
                    this.Set = new SetModel();
                    this.InitSet();
                    this.MenuCmd("HetKeySet");
                    break;
            }
        }

        public void ShowError(string key)
        {
            this.Set.ActiveUc = null;
            // Needs ErrorView's DataContext to be an ErrorViewModel; any other type makes the cast
            // on the next line throw.
            this.Set.ActiveUc = new ErrorView();
            ((ErrorViewModel)this.Set.ActiveUc.DataContext).ErrorKey = key;
            // Marks "Error" as the current menu key, a key that MenuCmd does not handle.
            this.Set.CurMenuKey = "Error";
        }
    }

    /// <summary>
    /// 模拟键盘 视图模型
    /// </summary>
    public class SimulateKeysViewModel : ViewModelBase
    {
        #region 属性

        private SimulateKeysModel _SimulateKeys;

        public SimulateKeysModel SimulateKeys
        {
            get => this._SimulateKeys;
            set
            {
                _SimulateKeys = value;
                NotifyOfPropertyChange();
            }
        }

        #endregion

        #region 构造函数

        public SimulateKeysViewModel()
        { }

        /// <summary>
        /// Builds a fresh model around the given item; the parameterless constructor leaves
        /// SimulateKeys null.
        /// </summary>
        public SimulateKeysViewModel(CreateBasicActionInputOrderInfo item)
        {
            this.SimulateKeys = new SimulateKeysModel();
            this.SimulateKeys.OrderInfo = item;
        }

        #endregion

        #region 命令

        /// <summary>
        /// Closes with OrderInfo left as set, unlike CancelCmd.
        /// </summary>
        public void SaveCmd()
        {
            this.ClosedCmd();
        }

        public void CancelCmd()
        {
            // Clearing OrderInfo before closing is what tells a cancel apart from a save in this
            // class.
            this.SimulateKeys.OrderInfo = null;
            this.ClosedCmd();
        }

        public override void ClosedCmd()
        {
            base.ClosedCmd();
        }

        public void ClosingCmd(CancelEventArgs e)
        {
        }

        #endregion
    }
}
