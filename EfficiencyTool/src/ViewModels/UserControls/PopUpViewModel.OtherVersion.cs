using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Models;
using EfficiencyTool.Models.UserControls;
using EfficiencyTool.Services;
using Stylet;
using WindowsInput.Events;
using WindowsInput.Events.Sources;

namespace EfficiencyTool.ViewModels.UserControls
{
    public class PopUpViewModel : ViewModelBase
    {
        #region Property

        public PopUpModel PopUp { get; set; }

        #endregion

        #region Constructor

        public PopUpViewModel()
        {
        }

        #endregion

        #region Event

        #region MyRegion

        /// <summary>
        /// 失去焦点，热键为空时取第一个可见的AppShortcut热键，否则检查当前热键是否在可见的AppShortcut中
        /// </summary>
        public void LostFocusCmd()
        {
            // An empty hotkey falls back to the first visible shortcut; if none is visible it
            // becomes null.
            if (PopUp.AppShortcut != null && string.IsNullOrEmpty(PopUp.HotKey?.GetHotKeyDisplay()))
            {
                var showList = PopUp.AppShortcut.Where(p => !p.IsHide).ToList();
                PopUp.HotKey = showList.FirstOrDefault()?.HotKey;
            }
            else if (PopUp.AppShortcut != null)
            {
                var showList = PopUp.AppShortcut.Where(p => !p.IsHide).ToList();
                // A match needs both MainKey and ModifierKeys to be equal; otherwise the hotkey is
                // reset to the first visible shortcut.
                if (!showList.Exists(m => m.HotKey.MainKey == PopUp.HotKey.MainKey && m.HotKey.ModifierKeys == PopUp.HotKey.ModifierKeys))
                {
                    PopUp.HotKey = showList.FirstOrDefault()?.HotKey;
                }
            }
        }

        /// <summary>
        /// 按键检查，主要检查是否和App冲突
        /// </summary>
        /// <param name="key">检查的按键</param>
        public void MouseCheckCmd(string key)
        {
            if (PopUp.MainViewModel.CheckIsConflict(key, PopUp.HotKey))
            {
                PopUp.IsConflict = true;
            }
            else
            {
                PopUp.IsConflict = false;
            }
        }

        /// <summary>
        /// 热键改变
        /// </summary>
        public void HotKeyChangedCmd()
        {
            // Conflicts are evaluated only in the Setting state; in other states IsConflict keeps
            // its last value.
            if (this.PopUp.MainViewModel.MainWindowState == MainWindowState.Setting)
            {
                string key = Config.Instance.GeneralSetting.HotKey.GetHotKeyDisplay();
                // App shortcut conflicts are checked before the global hotkey; either one sets
                // IsConflict.
                if (PopUp.MainViewModel.CheckAppConflict(PopUp.HotKey))
                {
                    PopUp.IsConflict = true;
                }
                else if (PopUp.MainViewModel.CheckIsConflict(key, PopUp.HotKey))
                {
                    PopUp.IsConflict = true;
                }
                else
                {
                    PopUp.IsConflict = false;
                }
            }
        }

        /// <summary>
        /// 按下
        /// </summary>
        public void MouseLeftButtonDownCmd()
        {
            if (PopUp.IsAddKeyMode)
            {
                // Removing before adding keeps at most one subscription, so repeated clicks in
                // add-key mode never bind the handler twice.
                PopUp.RawEvent.Dispatcher.KeyDown -= OnDispatcherKeyDown;
                PopUp.RawEvent.Dispatcher.KeyDown += OnDispatcherKeyDown;
            }
            else
            {
                HotKeyTip.ToolTip.HideTip();
                // The list is rebuilt from configuration on every open, so MainKey and
                // BindedHotKey are re-pointed below.
                StaticSource.Instance.MainKeys = new ObservableCollection<CommonModel>(Config.Instance.keyNames);
                if (PopUp.MainKey != null && Config.Instance.keyNames.Exists(p => p.Name == this.PopUp.MainKey.Name))
                {
                    PopUp.IsCheck = true;
                    // Reassigning to the instance from the fresh MainKeys collection restores the
                    // selection, since a reference held over from the previous collection would
                    // not be among the new items.
                    PopUp.MainKey = StaticSource.Instance.MainKeys.FirstOrDefault(p => p.Name == this.PopUp.MainKey.Name);
                }
                if (PopUp.BindedHotKey != null && StaticSource.Instance.MainKeys.Any(p => p.Name == this.PopUp.BindedHotKey.Name))
                {
                    PopUp.BindedHotKey = StaticSource.Instance.MainKeys.FirstOrDefault(p => p.Name == this.PopUp.BindedHotKey.Name);
                }
            }
        }

        /// <summary>
        /// Runs once per subscription: the handler always detaches itself at the end, so only the
        /// first key pressed after the click is captured. A name lookup failure still detaches it.
        /// </summary>
        private void OnDispatcherKeyDown(object sender, EventSourceEventArgs<KeyDown> args)
        {
            try
            {
                int key = (int)InputService.Current.Keycode;
                // The pressed key code must match an entry in the configured key names; otherwise
                // BindedHotKey is left unchanged and an error is shown.
                CommonModel commonModel = Config.Instance.keyNames.FirstOrDefault(P => P.KeyCode == key);
                string error = "快捷键名称错误，修改失败";
                if (commonModel == null)
                {
                    MessageBox.Show(error);
                    PopUp.RawEvent.Dispatcher.KeyDown -= OnDispatcherKeyDown;
                    return;
                }
                PopUp.BindedHotKey = commonModel;
            }
            catch (NullReferenceException)
            {
                MessageBox.Show("快捷键名称错误，修改失败");
            }
            PopUp.RawEvent.Dispatcher.KeyDown -= OnDispatcherKeyDown;
        }

        public bool VerifyHotKey(string key)
        {
            // An unset hotkey (null or MainKey 0) always passes verification.
            if (PopUp.HotKey == null || PopUp.HotKey.MainKey == 0)
                return true;

            if (key.Contains("Top"))
            {
                return false;
            }
            return true;
        }

        #endregion

        #endregion


    }
}
