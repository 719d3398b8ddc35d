/*
 * Waits until the user presses a configured key chord or a timeout runs out, optionally showing a
 * toast while it waits, then writes whether a key fired and which one to the output variables.
 * Excute reads the inputs, registers one global chord listener per target key through
 * CreateListener, and polls IsDown every 100 ms. Listener_Triggered runs on each chord match: it
 * skips injected input, optionally swallows the keystroke, records the key and sets IsDown. The
 * listeners are disabled and cleared and the toast is closed before the outputs are written, so
 * each listener lasts only one call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using WindowsInput;
using WindowsInput.Events;
using WindowsInput.Events.Sources;
using WindowsInput.Native;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Control.Windows;
using Size = System.Windows.Size;

namespace EfficiencyTool.Action.Actions
{
    public partial class WaitKeystrokeAction
    {
        public override ActionType ActionType => ActionType.WaitKeystrokeAction;

        public override void Excute()
        {
            #region 1.初始化参数

            // The flag is set only when the variable's value text is exactly "True"; a missing
            // variable or any other text leaves it false. It is passed to each value lookup and
            // also decides the timeout exception at the end.
            var isRaiseException =
                object.Equals("True", InputVariables.FirstOrDefault(x => object.Equals(LanguageKey.ifThrowAn, x.Type))
                    ?.Value?.ToString());
            var keyStr = ExpressionUtil.GetValue(InputVariables, LanguageKey.keyCode, Id, VariableValueType.String, isRaiseException)?.ToString();
            // Full-width commas become ASCII commas, so "a，b" splits the same as "a,b". Duplicates
            // are dropped so no key gets two listeners, and an empty or null string yields no
            // keys.
            var keys = !string.IsNullOrEmpty(keyStr)
                ? keyStr.Replace("，", ",").ToLower().ToKeyCodes(',').Distinct().ToList()
                : new List<KeyCode>();
            var stopKeyStr = ExpressionUtil.GetValue(InputVariables, LanguageKey.stopKeyCode, Id, VariableValueType.String, isRaiseException)?.ToString();
            var stopKeys = !string.IsNullOrEmpty(stopKeyStr)
                ? stopKeyStr.Replace("，", ",").ToLower().ToKeyCodes(',').Distinct().ToList()
                : new List<KeyCode>();
            // A value that can't be read as a number becomes -1, which the polling loop treats as
            // no time limit.
            var timeout = ExpressionUtil.GetValue(InputVariables, LanguageKey.timeout, Id, VariableValueType.Number, isRaiseException).TryDouble(-1);
            InterceptsRawKeystrokeEvents =
                object.Equals("True",
                    InputVariables.FirstOrDefault(x => object.Equals(LanguageKey.ifStopKey, x.Type))?.Value?.ToString());
            IgnoreSimulatedKeystrokes =
                object.Equals("True",
                    InputVariables.FirstOrDefault(x => object.Equals(LanguageKey.ifIgnoreSimulatedKey, x.Type))?.Value
                        ?.ToString());
            var message = ExpressionUtil.GetValue(InputVariables, LanguageKey.message, Id, VariableValueType.String, isRaiseException)?.ToString();
            // First rather than FirstOrDefault, so a missing toast-location variable throws here,
            // before any listener is registered.
            var messageBoxLocation = InputVariables.First(x => object.Equals(LanguageKey.toast, x.Type)).Value.ToEnum<LanguageKey>();
            var mousePenetration = object.Equals("True",
                InputVariables.FirstOrDefault(x => object.Equals(LanguageKey.mousePenetration, x.Type))?.Value
                    ?.ToString());
            // Assigned inside the dispatcher callback and stays null when there is no message, so
            // the closing call later does nothing.
            ToastView toast = null;

            #endregion

            //开启提醒
            if (!string.IsNullOrEmpty(message))
            {
                //展示窗口
                Stylet.Execute.Dispatcher.Send(
                    () => { toast = GetNotifier(messageBoxLocation, message, mousePenetration); toast.Show();
                    });
            }

            ///添加按键监听
            if (keys.Count > 0)
            {
                // The stop keys go first in every chord and act as a shared prefix: stop keys
                // "ctrl" with keys "a,b" give the chords ctrl+a and ctrl+b, and either one ends
                // the wait.
                foreach (var item in keys)
                {
                    var keyCodes = new List<KeyCode>();
                    foreach (var temp in stopKeys)
                    {
                        keyCodes.Add(temp);
                    }
                    keyCodes.Add(item);
                    CreateListener(keyCodes);
                }
            }
            
            else
            {
                // With no target keys, the stop keys alone form the single chord to wait for.
                var keyCodes = new List<KeyCode>();
                foreach (var temp in stopKeys)
                {
                    keyCodes.Add(temp);
                }
                CreateListener(keyCodes);
            }

            // times counts 100 ms ticks, so times / 10 is whole seconds elapsed. Integer division
            // makes the wait run about a second past the limit: with timeout 2 the loop breaks at
            // times 30, because 3 > 2. A timeout of zero or less never breaks.
            int times = 0;
            bool isTrigger = false;
            while (true)
            {
                if (timeout > 0 && times / 10 > timeout)
                {
                    break;
                }
               
                //按下
                if (IsDown)
                {
                    isTrigger = true;
                    break;
                }

                Thread.Sleep(100);
                times++;
            }
            // Listeners are disabled before the list is cleared so that no handler keeps firing
            // after this call, and the list starts empty on the next run.
            foreach (var item in Events)
            {
                item.Enabled = false;
            }
            Events.Clear();
           
            //关闭提示
            Stylet.Execute.Dispatcher.Send(() => { toast?.Close(); });

            // Only a timeout with the throw option on raises; a triggered wait never throws.
            if (isRaiseException && !isTrigger)
            {
                throw new Exception("");
            }

            // Output variables are matched by type, and variables of any other type are left
            // untouched.
            foreach (var item in OutputVariables)
            {
                switch (item.Type)
                {
                    case LanguageKey.triggered:
                        item.Value = isTrigger;
                        break;

                    case LanguageKey.keyName:
                        item.Value = KeyName;
                        break;
                    case LanguageKey.keyVal:
                        item.Value = KeyValue;
                        break;
                }
            }
        }

        /// <summary>
        /// Builds a chord listener on the shared global keyboard source and routes its matches to
        /// Listener_Triggered. It is stored in Events so that Excute can disable it after the wait.
        /// </summary>
        public void CreateListener(List<KeyCode> keyCodes)
        {
            var item = new KeyChordEventSource(GlobalVariable.Keyboard, new ChordClick(keyCodes));
            item.Triggered += (x, y) => { Listener_Triggered(GlobalVariable.Keyboard, x, y); };
            item.Reset_On_Parent_EnabledChanged = false;
            item.Enabled = true;
            Events.Add(item);
        }

        void Listener_Triggered(IKeyboardEventSource keyboard, object x, KeyChordEventArgs y)
        {
            if (IgnoreSimulatedKeystrokes)
            {
                // The low-level hook flags synthesized keystrokes with LLKHF_INJECTED. When that
                // option is on, such keystrokes are ignored and the wait goes on.
                if (y.Input.RawData is GlobalKeyboardEventSourceCallbackData globalKeyboardEventSourceCallback)
                {
                    if (globalKeyboardEventSourceCallback.Data.Flags.HasFlag(KeyboardHookStructFlags.LLKHF_INJECTED))
                    {
                        return;
                    }
                }
            }

            if (InterceptsRawKeystrokeEvents)
            {
                // Turning off Next_Hook_Enabled stops the keystroke from reaching the next hook,
                // so this wait consumes the key.
                y.Input.Next_Hook_Enabled = false;
            }

            // The chord's last key is reported, which is the target key because CreateListener
            // appends it after the stop keys. IsDown is set last, after the name and value.
            KeyCode? en = y.Chord.Keys.LastOrDefault();
            KeyName = en.HasValue ? en.Value.ToStr() : null;
            KeyValue = en.HasValue ? en.GetHashCode() : 0;
            IsDown = true;
        }

        /// <summary>
        /// 根据设置的位置创建一条提示消息
        /// </summary>
        public ToastView GetNotifier(LanguageKey messageBoxLocation, string msg,bool isPenetrable)
        {
            // The toast is a fixed 800 by 70 box placed within the primary screen's working area.
            // For a 1920×1040 working area, center gives left (1920-800)/2 = 560 and top
            // (1040-70)/2 = 485, which becomes 482 below. Locations not listed leave the toast at
            // 0,0, the top-left corner.
            var width = 800d;
            var height = 70d;
            double left = 0d, top = 0d;
            switch (messageBoxLocation)
            {
                case LanguageKey.center:
                    left = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    top = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - height) / 2;
                    break;
                case LanguageKey.horizontalCenter:
                    left = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    break;
                case LanguageKey.right:
                    left = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - width);
                    break;
                case LanguageKey.bottom:
                    top = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - height);
                    break;
                case LanguageKey.rightBottom:
                    left = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - width);
                    top = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - height);
                    break;
                case LanguageKey.bottomCenter:
                    left = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width - width) / 2;
                    top = (System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height - height);
                    break;
            }

            //减去任务栏
            if (top > 0)
            {
                // Only a positive top is raised by 3 px, so top-aligned placements stay at 0.
                top -= 3;
            }

            return new ToastView(msg, isPenetrable, left, top);
        }

        /// <summary>
        /// Returns true for identical names, or when key1 is a generic modifier (ctrl, shift, win,
        /// alt) and key2 is its left or right variant. The match is one-way: Contrast("leftctrl",
        /// "ctrl") is false.
        /// </summary>
        public bool Contrast(string key1, string key2)
        {
            if (key1 == key2)
                return true;
            if (object.Equals("ctrl", key1))
            {
                if (object.Equals("leftctrl", key2) || (object.Equals("rightctrl", key2)))
                {
                    return true;
                }
            }

            if (object.Equals("shift", key1))
            {
                if (object.Equals("leftshift", key2) || (object.Equals("rightshift", key2)))
                {
                    return true;
                }
            }

            if (object.Equals("win", key1))
            {
                if (object.Equals("leftwin", key2) || (object.Equals("rightwin", key2)))
                {
                    return true;
                }
            }

            if (object.Equals("alt", key1))
            {
                if (object.Equals("leftalt", key2) || (object.Equals("rightalt", key2)))
                {
                    return true;
                }
            }


            return false;
        }
    }
}
