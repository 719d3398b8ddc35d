using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EfficiencyTool.Common.Delegates;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Extends;
using EfficiencyTool.Models.UserControls;
using log4net;
using Stylet;
using WindowsInput;
using WindowsInput.Events;
using WindowsInput.Events.Sources;

namespace EfficiencyTool.ViewModels.UserControls
{
    public class PopUpViewModel : ViewModelBase
    {
        /// <summary>
        /// 直接量绑定的话用这个
        /// </summary>
        private PopUpModel _PopUp;

        /// <summary>
        /// Model
        /// </summary>
        public PopUpModel PopUp { get => _PopUp; set => SetAndNotify(ref _PopUp, value); }

        /// <summary>
        /// Vm
        /// </summary>
        public PopUpViewModel()
        {

            // The model starts from the current base values, which the Cmd methods update only
            // after their checks succeed.
            PopUp = new PopUpModel()
            {
                MiddleDown = MiddleDown,
                MiddleLongDown = MiddleLongDown,
                RightLongDown = RightLongDown,
                X1Down = X1Down,
                X1LongDown = X1LongDown,
                X2Down = X2Down,
                X2LongDown = X2LongDown,
                HotKey = HotKey,
            };

            // Keys are taken only while the hot key box is focused and this view is focused. A key
            // already used by a saved action is refused with a toast.
            ActionDelegate.Keyboard_KeyDown += (e, o) =>
            {
                // Escape is not captured here, so pressing it can leave the box. LostFocusCmd
                // still rejects Escape if it reaches PopUp.HotKey some other way.
                if (PopUp.HotKeyIsFocus && o.Data.Key != KeyCode.Escape && IsFocused)
                {
                    // OldHotKey takes the pressed key before it is checked, so it is recorded even
                    // when VerifyHotKey rejects the key and PopUp.HotKey stays unchanged.
                    // HotKeyChangedCmd restores from this value.
                    PopUp.OldHotKey = o.Data.Key.ToString();

                    if (!this.VerifyHotKey(o.Data.Key.ToString()))
                    {
                        return;
                    }

                    PopUp.HotKey = o.Data.Key.ToString();

                }
            };
        }

        /// <summary>
        /// 失去焦点、快捷键
        /// </summary>
        public void LostFocusCmd()
        {
            // The check is run again on blur because PopUp.HotKey can change without passing
            // through the key handler.
            if (!VerifyHotKey(PopUp.HotKey)) { return; }

            //成为最后一个元素的时候要特殊处理一下（不然会与 escape 离开冲突）
            if (PopUp.HotKey == KeyCode.Escape.ToString())
            {
                var dic = new Dictionary<string, object>()
                {
                    { ShowToastKey.ShowError, nameof(LanguageKey.NotEscape)}
                };

                EventAggregator.Publish(dic, new[] { EventAggregatorToken.SetViewModelToken });
                // Returning here skips saving, so the stored HotKey and its listener stay as they
                // were.
                return;
            }

            //真有变化，那么想
            if (HotKey != PopUp.HotKey)
            {
                //如果原来的值不为空，那么把原来的失活
                if (!string.IsNullOrEmpty(HotKey))
                {
                    // The old listener is disabled, not removed, so switching back to it later
                    // only needs Enabled set to true.
                    GlobalVariable.Listener[HotKey].Enabled = false;
                }

                //不为空，更新,
                if (!string.IsNullOrEmpty(PopUp.HotKey))
                {
                    //如果包含了，那么激活（原来保持活着）
                    if (GlobalVariable.Listener.ContainsKey(PopUp.HotKey))
                    {
                        GlobalVariable.Listener[PopUp.HotKey].Enabled = true;

                    }
                    else//如果没找到，那么新增一个固定变量的监听
                    {
                        var dic = new Dictionary<string, object>()
                        {
                            { ListenerKey.ListenerTriggered, PopUp.HotKey.ToKeyCode() }

                        };

                        // No listener exists for this key yet. Creating one is requested by
                        // publishing to LoginViewModelToken rather than done here.
                        EventAggregator.Publish(dic, new[] { EventAggregatorToken.LoginViewModelToken });
                    }
                }


            }

            //更新变量
            HotKey = PopUp.HotKey;

            //顺便记录一下数据库
            var configSqliteHelper = new ConfigSqliteHelper();
            // The value is saved even when empty, so clearing the box also clears the stored
            // shortcut. Only a non-empty key is reported below.
            configSqliteHelper.InsertOrReplace(new Common.Models.DBs.Config()
            {
                Key = ConfigKey.QuickLaunch.ToString(),
                Value = HotKey,
            });

            //发送事件
            if (!string.IsNullOrEmpty(HotKey))
            {
                AsynSend(SendActionKey.Set_Up, SendTabKey.Call_Out_Keyboard, HotKey);
            }

        }

        /// <summary>
        /// 鼠标复选框点击
        /// </summary>
        public void MouseCheckCmd(string key)
        {
            //至少选择一个，否则让他默认中键
            if (!PopUp.MiddleDown && !PopUp.MiddleLongDown && !PopUp.RightLongDown && !PopUp.X1Down && !PopUp.X1LongDown && !PopUp.X2Down && !PopUp.X2LongDown && string.IsNullOrEmpty(PopUp.HotKey))
            {

                // This branch runs when the click left no mouse option ticked and no hot key set.
                // Only a result other than OK ticks the clicked box again. Either way the method
                // returns before saving, so the stored values are unchanged.
                if (ShowMessageBox(LanguageUtil.GetValue(LanguageKey.LeastOne)) != MessageBoxResult.OK)
                {
                    // The key is the name of the box just clicked. The switch ticks it again to
                    // undo the uncheck.
                    switch (key)
                    {
                        //中键轻按
                        case nameof(PopUp.MiddleDown):
                            PopUp.MiddleDown = true;
                            break;
                        case nameof(PopUp.MiddleLongDown):
                            PopUp.MiddleLongDown = true;
                            break;
                        case nameof(PopUp.X2LongDown):
                            PopUp.X2LongDown = true;
                            break;
                        case nameof(PopUp.RightLongDown):
                            PopUp.RightLongDown = true;
                            break;
                        case nameof(PopUp.X2Down):
                            PopUp.X2Down = true;
                            break;
                        case nameof(PopUp.X1LongDown):
                            PopUp.X1LongDown = true;
                            break;
                        case nameof(PopUp.X1Down):
                            PopUp.X1Down = true;
                            break;

                    }
                }

                return;
            }


            //至多选择一个，长按，不要太奇怪的组合
            if (PopUp.MiddleDown && PopUp.MiddleLongDown)
            {
                // A short press and a long press of the same button may not both be on. The box
                // just clicked is cleared and nothing is saved.
                Notifier.ShowError(LanguageKey.M_L_Can);

                //那么需要取消被选中的
                if ("MiddleDown".Equals(key))
                {
                    PopUp.MiddleDown = false;
                }
                else
                {
                    PopUp.MiddleLongDown = false;
                }

                return;
            }

            //X1
            if (PopUp.X1Down && PopUp.X1LongDown)
            {
                Notifier.ShowError(LanguageKey.X1_L_Can);

                //那么需要取消被选中的
                if ("X1Down".Equals(key))
                {
                    PopUp.X1Down = false;
                }
                else
                {
                    PopUp.X1LongDown = false;
                }

                return;
            }

            if (PopUp.X2Down && PopUp.X2LongDown)
            {
                Notifier.ShowError(LanguageKey.X2_L_Can);

                //那么需要取消被选中的
                if ("X2Down".Equals(key))
                {
                    PopUp.X2Down = false;
                }
                else
                {
                    PopUp.X2LongDown = false;
                }

                return;
            }


            //赋值
            MiddleDown = PopUp.MiddleDown;
            MiddleLongDown = PopUp.MiddleLongDown;
            RightLongDown = PopUp.RightLongDown;
            X1Down = PopUp.X1Down;
            X1LongDown = PopUp.X1LongDown;
            X2Down = PopUp.X2Down;
            X2LongDown = PopUp.X2LongDown;


            //动态写入数据库(不管有没有变化都更新，以防万一)
            var configSqliteHelper = new ConfigSqliteHelper();
            // All seven options are written on every call, whether or not they changed. Values are
            // stored as "True" or "False".
            configSqliteHelper.InsertOrReplace(new Common.Models.DBs.Config()
            {
                Key = ConfigKey.MiddleDown.ToString(),
                Value = MiddleDown.ToString(),
            });

            configSqliteHelper.InsertOrReplace(new Common.Models.DBs.Config()
            {
                Key = ConfigKey.MiddleLongDown.ToString(),
                Value = MiddleLongDown.ToString(),
            });

            configSqliteHelper.InsertOrReplace(new Common.Models.DBs.Config()
            {
                Key = ConfigKey.RightLongDown.ToString(),
                Value = RightLongDown.ToString(),
            });

            configSqliteHelper.InsertOrReplace(new Common.Models.DBs.Config()
            {
                Key = ConfigKey.X1Down.ToString(),
                Value = X1Down.ToString(),
            });

            configSqliteHelper.InsertOrReplace(new Common.Models.DBs.Config()
            {
                Key = ConfigKey.X1LongDown.ToString(),
                Value = X1LongDown.ToString(),
            });

            configSqliteHelper.InsertOrReplace(new Common.Models.DBs.Config()
            {
                Key = ConfigKey.X2Down.ToString(),
                Value = X2Down.ToString(),
            });

            configSqliteHelper.InsertOrReplace(new Common.Models.DBs.Config()
            {
                Key = ConfigKey.X2LongDown.ToString(),
                Value = X2LongDown.ToString(),
            });


            //设置，直接发送
            #region  列出全部可能是 true 的

            var lists = new List<string>();

            if (MiddleDown)
            {
                lists.Add(ConfigKey.MiddleDown.ToString());
            }

            if (MiddleLongDown)
            {
                lists.Add(ConfigKey.MiddleLongDown.ToString());
            }

            if (RightLongDown)
            {
                lists.Add(ConfigKey.RightLongDown.ToString());
            }

            if (X1Down)
            {
                lists.Add(ConfigKey.X1Down.ToString());
            }

            if (X1LongDown)
            {
                lists.Add(ConfigKey.X1LongDown.ToString());
            }

            if (X2Down)
            {
                lists.Add(ConfigKey.X2Down.ToString());
            }

            if (X2LongDown)
            {
                lists.Add(ConfigKey.X2LongDown.ToString());
            }

            //含有本次的key才去通知
            if (lists.Contains(key))
            {
                AsynSend(SendActionKey.Set_Up, SendTabKey.Call_Out_Mouse, string.Join(" | ", lists));
            }

            #endregion
        }

        /// <summary>
        /// 快捷键列表变化
        /// </summary>
        public void HotKeyChangedCmd()
        {
            //至少选择一个
            if (!PopUp.MiddleDown && !PopUp.MiddleLongDown && !PopUp.RightLongDown && !PopUp.X1Down && !PopUp.X1LongDown && !PopUp.X2Down && !PopUp.X2LongDown && string.IsNullOrEmpty(PopUp.HotKey))
            {

                // The same rule applies when the hot key list changes. Answering anything but Yes
                // puts OldHotKey back.
                if (ShowMessageBox(LanguageUtil.GetValue(LanguageKey.LeastOne),null, MessageBoxButton.YesNo) != MessageBoxResult.Yes)
                {
                    //恢复
                    PopUp.HotKey = PopUp.OldHotKey;
                }

                return;
            }
        }

        /// <summary>
        /// 用户点击的瞬间（用于解决文本输入框婆婆妈妈的问题）
        /// </summary>
        public void MouseLeftButtonDownCmd()
        {
            // Clearing focus on a click stops later key presses from being captured into the hot
            // key box.
            PopUp.HotKeyIsFocus = false;
        }

        /// <summary>
        /// 校验快捷键是否已被其他动作占用
        /// </summary>
        public bool VerifyHotKey(string key)
        {
            // The table is read afresh on every call, so the check sees actions saved since this
            // view was made.
            foreach (var actionInfo in new ActionInfoSqliteHelper().ReadFullTable())
            {
                // Actions with no hot key are skipped. The first action found with the same key
                // decides the error, and its title replaces XXX in the message.
                if (!string.IsNullOrEmpty(actionInfo.Hotkey) && actionInfo.Hotkey == key)
                {
                    var dic = new Dictionary<string, object>()
                    {
                        { ShowToastKey.ShowError, LanguageUtil.GetValue(LanguageKey.HotKeyRepeat).Replace("XXX", actionInfo.Title) }
                    };

                    EventAggregator.Publish(dic, new[] { EventAggregatorToken.SetViewModelToken });
                    return false;
                }
            }

            return true;
        }
    }
}
