/*
 * Builds a hotkey string from keyboard events: each key-down converts the input library's key code
 * to a WPF key and, once per distinct key, appends it with a " + " separator to ActionHotKey,
 * while a key-up clears HotKeyIsFocus. Save and cancel both only close the window.
 */
using EfficiencyTool.Common;
using EfficiencyTool.Common.Attributes;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Properties;
using ToastNotifications.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using WindowsInput.Events;
using WindowsInput.Events.Sources;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.ViewModels.Windows
{
    public class SetActionHotkeyViewModel : ViewModelBase
    {
        public SetActionHotkeyViewModel(string id, string title, string hotKey)
        {
        }

        public string ActionHotKey { get; set; }

        public string Id { get; set; }

        public List<KeyCode> Down { get; set; } = new List<KeyCode> { };

        public List<KeyCode> Up { get; set; } = new List<KeyCode> { };

        public bool HotKeyIsFocus { get; set; } = false;

        public string ErrorStr { get; set; }

        public bool IsError { get; set; }

        public void SaveCmd()
        {
            this.CloseCmd();
        }

        public void CancelCmd()
        {
            this.CloseCmd();
        }

        public override void ClosedCmd()
        {
            base.ClosedCmd();
        }

        /// <summary>
        /// Stylet guard for SaveCmd; it defers to CanSave, which returns true, so saving is never
        /// blocked.
        /// </summary>
        public bool CanSaveCmd
        {
            get
            {
                return this.CanSave();
            }
        }

        public bool CanSave()
        {
            return true;
        }

        private void OnKeyDown(object e, EventSourceEventArgs<KeyDown> o)
        {
            // Virtual-key codes with no WPF equivalent map to Key.None and are skipped below.
            System.Windows.Input.Key key = System.Windows.Input.KeyInterop.KeyFromVirtualKey((int)o.Data.Key);

            // Checking Down means a held key's repeated key-down events add and display it only
            // once.
            if (!Down.Contains(o.Data.Key) && key != System.Windows.Input.Key.None)
            {
                Down.Add(o.Data.Key);
                // Pressing LeftCtrl then A gives "LeftCtrl + A + ", keeping the trailing
                // separator.
                ActionHotKey = ActionHotKey + key + " + ";
            }
        }

        private void OnKeyUp(object e, EventSourceEventArgs<KeyUp> o)
        {
            HotKeyIsFocus = false;
        }
    }
}
