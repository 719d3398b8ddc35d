/*
 * Records a keyboard shortcut for an action and checks it for conflicts before it can be saved.
 * The constructor subscribes to the global keyboard events and sets GlobalVariable.IsRecordingKey.
 * ClosedCmd reverses both, so the pair must run once per dialog. While the hotkey box and the
 * window are both focused, key-down events collect up to three keys. The matching key-ups commit
 * them as ActionHotKey. Each change re-evaluates CanSave, which checks the ShowHotkey setting and
 * every other stored action.
 */
namespace EfficiencyTool.ViewModels.Windows
{
    using System;
    using System.ComponentModel;
    using System.Linq;
    using Newtonsoft.Json;
    using EfficiencyTool.Common.Models.DBs;
    using EfficiencyTool.Common.Enums;
    using EfficiencyTool.Common.Utils;
    using EfficiencyTool.Common.Extends;
    using System.Collections.Generic;
    using System.Windows;
    using EfficiencyTool.Common.Delegates;
    using WindowsInput.Events;
    using WindowsInput.Events.Sources;
    using EfficiencyTool.Common.Models.Variables;
    using System.Runtime.CompilerServices;

    public class SetActionHotkeyViewModel : EfficiencyTool.Common.Extends.ViewModelBase
    {
        private string _ActionHotKey = "";

        public string ActionHotKey
        {
            get { return _ActionHotKey; }
            set
            {
                if (string.Equals(_ActionHotKey, value, StringComparison.Ordinal))
                {
                    return;
                }

                _ActionHotKey = value;
                // CanSaveCmd runs the conflict check, so changing the hotkey re-validates it and
                // updates ErrorStr and IsError.
                OnPropertyChanged("CanSaveCmd");
                OnPropertyChanged("ActionHotKey");
            }
        }

        /// <summary>
        /// Id of the action being edited, excluded from the conflict check so an action does not
        /// clash with its own hotkey.
        /// </summary>
        private string _Id;

        public string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        /// <summary>
        /// Keys pressed in the current chord, in press order; this order becomes the order of the
        /// saved hotkey text.
        /// </summary>
        private System.Collections.Generic.List<WindowsInput.Events.KeyCode> _Down = new List<KeyCode>();

        public System.Collections.Generic.List<WindowsInput.Events.KeyCode> Down
        {
            get { return _Down; }
            set { _Down = value; }
        }

        /// <summary>
        /// Tracked keys released so far; the chord is complete when this matches Down in count.
        /// </summary>
        private System.Collections.Generic.List<WindowsInput.Events.KeyCode> _Up = new List<KeyCode>();

        public System.Collections.Generic.List<WindowsInput.Events.KeyCode> Up
        {
            get { return _Up; }
            set { _Up = value; }
        }

        private bool _HotKeyIsFocus;

        public bool HotKeyIsFocus
        {
            get { return _HotKeyIsFocus; }
            set
            {
                if (object.Equals(_HotKeyIsFocus, value))
                {
                    return;
                }

                _HotKeyIsFocus = value;
                OnPropertyChanged("HotKeyIsFocus");
            }
        }

        private string _ErrorStr;

        public string ErrorStr
        {
            get { return _ErrorStr; }
            set
            {
                if (string.Equals(_ErrorStr, value, StringComparison.Ordinal))
                {
                    return;
                }

                _ErrorStr = value;
                OnPropertyChanged("ErrorStr");
            }
        }

        private bool _IsError;

        public bool IsError
        {
            get { return _IsError; }
            set
            {
                if (object.Equals(_IsError, value))
                {
                    return;
                }

                _IsError = value;
                OnPropertyChanged("IsError");
            }
        }

        public SetActionHotkeyViewModel(string id, string title, string hotKey)
        {
            // These handlers must be removed in ClosedCmd, or the global events keep this view
            // model alive and still writing ActionHotKey.
            ActionDelegate.Keyboard_KeyDown += HandleKeyDown;
            ActionDelegate.Keyboard_KeyUp += HandleKeyUp;
            GlobalVariable.IsRecordingKey = true;
            ActionHotKey = hotKey;
            Id = id;
            base.DisplayName = title;
        }

        public void SaveCmd()
        {
            base.Close(true);
        }

        public void CancelCmd()
        {
            base.Close(false);
        }

        /// <summary>
        /// Runs the base close handling first, then detaches from the keyboard source and ends
        /// recording mode.
        /// </summary>
        public override void ClosedCmd()
        {
            base.ClosedCmd();
            ActionDelegate.Keyboard_KeyDown -= HandleKeyDown;
            ActionDelegate.Keyboard_KeyUp -= HandleKeyUp;
            GlobalVariable.IsRecordingKey = false;
        }

        public bool CanSaveCmd
        {
            get
            {
                return CanSave();
            }
        }

        /// <summary>
        /// Has side effects: sets IsError and ErrorStr along with the result. An empty hotkey is
        /// valid and clears any error.
        /// </summary>
        public bool CanSave()
        {
            if (string.IsNullOrEmpty(ActionHotKey))
            {
                IsError = false;
                return true;
            }

            // Stored hotkeys are split on the full-width plus sign.
            var tmpHotKeys = ActionHotKey.ToKeyCodes('＋');
            // A single-key hotkey is compared as text with the ShowHotkey setting; multi-key
            // hotkeys skip this check.
            if (object.Equals(1, tmpHotKeys.Count))
            {
                EfficiencyTool.Common.Models.DBs.Config config = new EfficiencyTool.Common.Helpers.ConfigSqliteHelper().GetConfigByKey(EfficiencyTool.Common.Models.DBs.ConfigKey.ShowHotkey);
                if (config != null && config.Value == ActionHotKey)
                {
                    ErrorStr = EfficiencyTool.Common.Utils.LanguageUtil.GetValue(EfficiencyTool.Common.Enums.LanguageKey.ActionIsTriggerPrtScConfigHotkey);
                    IsError = true;
                    return false;
                }
            }

            foreach (var item in new EfficiencyTool.Common.Helpers.ActionInfoSqliteHelper().ReadFullTable())
            {
                if (!string.IsNullOrEmpty(item.Hotkey) && item.Id != Id)
                {
                    List<KeyCode> itemList = item.Hotkey.ToKeyCodes('＋');
                    // Same count and no key outside tmpHotKeys means the same key set in any
                    // order: Ctrl＋A clashes with A＋Ctrl.
                    if (itemList.Count == tmpHotKeys.Count && object.Equals(0, itemList.Except(tmpHotKeys).Count()))
                    {
                        // The XXX placeholder in the localized message is replaced with the other
                        // action's title.
                        ErrorStr = EfficiencyTool.Common.Utils.LanguageUtil.GetValue(EfficiencyTool.Common.Enums.LanguageKey.IsTriggerOtherAction).Replace("XXX", item.Title);
                        IsError = true;
                        return false;
                    }
                }
            }

            IsError = false;
            return true;
        }

        void HandleKeyDown(object sender, EventSourceEventArgs<KeyDown> e)
        {
            // Keys are recorded only while the hotkey box has focus and the dialog window is
            // focused, so typing elsewhere is ignored.
            if (this.HotKeyIsFocus && base.IsFocused)
            {
                // Equal counts mean the previous chord was released, so the first key of a new
                // chord clears the shown hotkey.
                if (Down.Count == Up.Count || object.Equals(0, Down.Count))
                {
                    ActionHotKey = "";
                }

                // Down.Count ≤ 2 lets a third key in but stops a fourth, so a chord holds at most
                // three keys; repeat key-downs from a held key are ignored.
                if (!Down.Contains(e.Data.Key) && Down.Count <= 2)
                {
                    Down.Add(e.Data.Key);
                }
            }
        }

        void HandleKeyUp(object sender, EventSourceEventArgs<KeyUp> e)
        {
            if (this.HotKeyIsFocus && base.IsFocused)
            {
                // Only releases of recorded keys count, so a key pressed before focus does not
                // unbalance the counts.
                if (Down.Contains(e.Data.Key))
                {
                    Up.Add(e.Data.Key);
                }

                // Once every recorded key is released, Down is joined into the hotkey text. A
                // key-up with nothing recorded also lands here and sets the hotkey to an empty
                // string.
                if (Down.Count == Up.Count)
                {
                    ActionHotKey = string.Join(EfficiencyTool.Common.Models.Constants.GlobalConstant.HotkeySeparator, Down);

                    // 清空
                    Down.Clear();
                    Up.Clear();
                }
            }
        }
    }
}
