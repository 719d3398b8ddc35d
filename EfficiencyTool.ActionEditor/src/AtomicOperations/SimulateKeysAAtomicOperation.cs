/*
 * Defines a keyboard action step for the action editor. The user picks a key combination either
 * through a modal dialog or by recording live key presses. The result is stored as JSON in the
 * InputValue of the RecordKeyboard entry, and a readable summary is written into that entry's
 * Title. ButtonCmd starts recording by attaching Keyboard_KeyDown to the shared
 * ActionDelegate.Keyboard_KeyDown event. The first key press starts a background task that
 * detaches the handler and folds the collected keys into modifier flags and plain keys. Keys and
 * IsFirst are shared between ButtonCmd and the handler, and UpdateUI rebuilds the Title from saved
 * JSON once the UI has loaded.
 */
using EfficiencyTool.ActionEditor.Bases;
using EfficiencyTool.ActionEditor.Models.Windows;
using EfficiencyTool.ActionEditor.ViewModels.Windows;
using EfficiencyTool.Common.Delegates;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using Stylet;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WindowsInput.Events;
using WindowsInput.Events.Sources;

namespace EfficiencyTool.ActionEditor.AtomicOperations
{
    /// <summary>
    /// 模拟按键
    /// </summary>
    public class SimulateKeysAAtomicOperation : AtomicOperationBase
    {
        /// <summary>
        /// 常规
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _conventional;

        /// <summary>
        /// 高级
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _advanced;

        /// <summary>
        /// 输出
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _output;

        /// <summary>
        /// 其他
        /// </summary>
        private BindableCollection<AtomicOperationInfo> _other;

        /// <summary>
        /// 延迟
        /// </summary>
        private string _delay;

        /// <summary>
        /// 是否延迟
        /// </summary>
        private bool _isDelay;

        /// <summary>
        /// 显示延迟
        /// </summary>
        private bool _isShowDelay;

        /// <summary>
        /// 延迟错误
        /// </summary>
        private bool _delayIsError;

        /// <summary>
        /// 收集按下的按键
        /// </summary>
        private List<string> Keys;

        /// <summary>
        /// True until the first key of a recording arrives, so that only one finishing task is
        /// started per recording. It is set back to true in the constructor and whenever ButtonCmd
        /// starts a recording.
        /// </summary>
        private bool IsFirst;

        /// <summary>
        /// 操作类型
        /// </summary>
        public override ActionType ActionType => ActionType.Keyboard;

        /// <summary>
        /// 名称
        /// </summary>
        public override string Name => LanguageUtil.GetValue(LanguageKey.Keyboard);

        /// <summary>
        /// 提示
        /// </summary>
        public override string Tip => "";

        /// <summary>
        /// 图文教程
        /// </summary>
        public override string TutorialUrl => "https://www.vendor.example/guide/how-to-use-windows-shortcuts.html";

        /// <summary>
        /// 常规
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Conventional
        {
            get => _conventional;
            // SetAndNotify stores the value and raises a change notification, so the bound option
            // lists redraw when the whole collection is swapped.
            set => SetAndNotify(ref _conventional, value);
        }

        /// <summary>
        /// 高级
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Advanced
        {
            get => _advanced;
            set => SetAndNotify(ref _advanced, value);
        }

        /// <summary>
        /// 输出
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Output
        {
            get => _output;
            set => SetAndNotify(ref _output, value);
        }

        /// <summary>
        /// 其他
        /// </summary>
        public override BindableCollection<AtomicOperationInfo> Other
        {
            get => _other;
            set => SetAndNotify(ref _other, value);
        }

        /// <summary>
        /// 延迟
        /// </summary>
        public override string Delay
        {
            get => _delay;
            set => SetAndNotify(ref _delay, value);
        }

        /// <summary>
        /// 是否延迟
        /// </summary>
        public override bool IsDelay
        {
            get => _isDelay;
            set => SetAndNotify(ref _isDelay, value);
        }

        /// <summary>
        /// 是否显示延迟
        /// </summary>
        public override bool IsShowDelay
        {
            get => _isShowDelay;
            set => SetAndNotify(ref _isShowDelay, value);
        }

        /// <summary>
        /// 延迟错误
        /// </summary>
        public override bool DelayIsError
        {
            get => _delayIsError;
            set => SetAndNotify(ref _delayIsError, value);
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public SimulateKeysAAtomicOperation()
        {
            // ButtonCmd, UpdateUI and the key handler all look up the RecordKeyboard entry with
            // First, so that entry must stay in Conventional or those calls throw. Its Title stays
            // at None until keys are chosen, and its InputValue holds the serialized selection.
            Conventional = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.Button,
                    Type = LanguageKey.RecordKeyboard,
                    Title = LanguageUtil.GetValue(LanguageKey.None),
                    Items = new BindableCollection<AtomicOperationItemInfo>
                    {
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.RecordKeyboard.ToString(),
                            Label= LanguageUtil.GetValue(LanguageKey.RecordKeyboard),
                            ButtonItemType = Control.Enums.ButtonGroupItemStyleSelectorType.ButtonToggle
                        },
                        new AtomicOperationItemInfo
                        {
                            Id=LanguageKey.SelectKeystroke.ToString(),
                            Label= LanguageUtil.GetValue(LanguageKey.SelectKeystroke),
                            ButtonItemType = Control.Enums.ButtonGroupItemStyleSelectorType.Button
                        }
                    }
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.PressInterval,
                    Title = LanguageUtil.GetValue(LanguageKey.PressInterval),
                    InputValue = "1"
                },
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.OperationType,
                    Title = LanguageUtil.GetValue(LanguageKey.OperationType),
                    InputValue = "1"
                },
            };
            // This group holds one shortcut-keys input. No code in this class reads it or writes
            // to it.
            Other = new BindableCollection<AtomicOperationInfo>
            {
                new AtomicOperationInfo
                {
                    TemplateType = AtomicOperationType.SingleInput,
                    Type = LanguageKey.ShortcutKeys,
                    Title = LanguageUtil.GetValue(LanguageKey.ShortcutKeys)
                }
            };
            IsShowDelay = true;
            // Both fields are re-initialised whenever a recording starts, so these values only
            // matter before the first recording.
            Keys = new List<string>();
            IsFirst = true;
        }

        /// <summary>
        /// 按键 两个按钮 [选择按键的弹窗，录制按键的按钮]
        /// </summary>
        /// <param name="item"></param>
        public override void ButtonCmd(AtomicOperationItemInfo item)
        {
            // Two buttons share this handler and are told apart by Id. RecordKeyboard is a toggle,
            // and SelectKeystroke opens the picker dialog.
            if (item.Id == LanguageKey.RecordKeyboard.ToString())
            {
                // The button label is the recording state. If it still reads RecordKeyboard the
                // button is idle and this click starts recording; any other label means a
                // recording is running, so this click stops it.
                if (item.Label == LanguageUtil.GetValue(LanguageKey.RecordKeyboard))
                {
                    item.Label = LanguageUtil.GetValue(LanguageKey.StartRecording);
                    // Clearing the old keys and resetting IsFirst makes the next key press start a
                    // new finishing task that sees only this recording's keys.
                    Keys.Clear();
                    IsFirst = true;
                    // Subscribing and unsubscribing are paired through the label toggle, so the
                    // handler is attached at most once per recording.
                    ActionDelegate.Keyboard_KeyDown += Keyboard_KeyDown;
                }
                else
                {
                    item.Label = LanguageUtil.GetValue(LanguageKey.RecordKeyboard);
                    // A manual stop detaches the handler. If a key has already arrived, the
                    // background task also detaches it and puts the label back.
                    ActionDelegate.Keyboard_KeyDown -= Keyboard_KeyDown;
                }
            }
            else if (item.Id == LanguageKey.SelectKeystroke.ToString())
            {
                // The dialog result is written to the RecordKeyboard entry, not to the clicked
                // item.
                var info = Conventional.First(x => x.Type == LanguageKey.RecordKeyboard);
                SelectKeystrokeViewModel viewModel;
                // A Title of None means nothing has been chosen yet, so the dialog opens empty.
                // Otherwise the stored JSON is deserialized to prefill it.
                if (info.Title == LanguageUtil.GetValue(LanguageKey.None))
                {
                    viewModel = new SelectKeystrokeViewModel(null);
                }
                else
                {
                    var data = JsonUtil.JsonToObject<SelectKeystrokeInfo>(info.InputValue);
                    viewModel = new SelectKeystrokeViewModel(data);
                }

                bool? result = null;
                // Send runs the dialog on the UI dispatcher and waits for it, so result is already
                // set when the check below runs.
                Execute.Dispatcher.Send(() =>
                {
                    result = ViewModelBase.WindowManger.ShowDialog(viewModel);
                });
                // If the dialog is cancelled or closed (a false or null result), the earlier
                // selection and title stay unchanged.
                if (result != true)
                {
                    return;
                }
                // Only the dialog's keys marked IsCanDelete are kept, stored by their Header text.
                // The four modifier flags are copied one to one.
                var newData = new SelectKeystrokeInfo
                {
                    Ctrl = viewModel.SelectKeystroke.Ctrl,
                    Shift = viewModel.SelectKeystroke.Shift,
                    Alt = viewModel.SelectKeystroke.Alt,
                    Win = viewModel.SelectKeystroke.Win,
                    Keys = viewModel.SelectKeystroke.Keys.Where(x => x.IsCanDelete).Select(x => x.Header).ToList()
                };
                // Persists the new choice as JSON and rebuilds the visible title from it.
                UpdateClickStartRecording(info, newData);
            }
        }

        /// <summary>
        /// 当多个输入框有修改内容触发Item的监听
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// 当单个输入框有修改内容触发Item监听
        /// </summary>
        /// <param name="item"></param>
        public override void SingleInputSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// <para>当单个选择框有修改内容触发Item的监听</para>
        /// <para>注意这个为按下之后释放</para>
        /// <para>也为单个选择时的监听</para>
        /// </summary>
        /// <param name="item"></param>
        public override void SingleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// <para>当多个选择框有修改内容触发Item的监听</para>
        /// </summary>
        /// <param name="item"></param>
        public override void MultipleSelectChangedCmd(AtomicOperationInfo item)
        {
        }

        /// <summary>
        /// UI加载完毕时调用，用于根据ActionUI创建的UI进行界面的更改
        /// </summary>
        public override void UpdateUI()
        {
            // Rebuilds the title from JSON saved in an earlier session. Entries with an empty
            // InputValue keep the title set in the constructor.
            foreach (var info in Conventional)
            {
                if (info.Type == LanguageKey.RecordKeyboard && !string.IsNullOrEmpty(info.InputValue))
                {
                    var data = JsonUtil.JsonToObject<SelectKeystrokeInfo>(info.InputValue);
                    UpdateClickStartRecording(info, data);
                }
            }
        }

        /// <summary>
        /// 修改选择按键和记录按键
        /// </summary>
        /// <param name="info"></param>
        /// <param name="data"></param>
        private void UpdateClickStartRecording(AtomicOperationInfo info, SelectKeystrokeInfo data)
        {
            // InputValue keeps the full selection, including the modifier flags. Title is only a
            // display string derived from it.
            info.InputValue = JsonUtil.ObjectToJson(data);

            var list = new List<string>();
            // With any modifier set, the modifiers come first in the fixed order Ctrl, Shift, Alt,
            // Win, followed by the other keys in one bracketed group. For example, Ctrl and Shift
            // with Keys {"A","B"} gives a list of the Control string, the Shift string and
            // "[A,B]", joined by HotkeySeparator.
            if (data.Ctrl || data.Shift || data.Alt || data.Win)
            {
                if (data.Ctrl)
                {
                    list.Add(KeyCode.Control.ToStr());
                }

                if (data.Shift)
                {
                    list.Add(KeyCode.Shift.ToStr());
                }

                if (data.Alt)
                {
                    list.Add(KeyCode.Alt.ToStr());
                }

                if (data.Win)
                {
                    // Win is always shown using the left Windows key name, whichever Windows key
                    // was pressed.
                    list.Add(KeyCode.LWin.ToStr());
                }

                // data.Keys must not be null, because its Count is read on both branches.
                if (data.Keys.Count > 0)
                {
                    list.Add("[" + string.Join(",", data.Keys) + "]");
                }

                info.Title = string.Join(Common.Models.Constants.GlobalConstant.HotkeySeparator, list);
            }
            else
            {
                if (data.Keys.Count > 0)
                {
                    // Without modifiers the keys are joined directly, with no brackets. For
                    // example, Keys {"A","B"} gives "A" and "B" joined by HotkeySeparator.
                    list.AddRange(data.Keys);
                    info.Title = string.Join(Common.Models.Constants.GlobalConstant.HotkeySeparator, list);
                }
                else
                {
                    // No modifiers and no keys resets the title to None, which ButtonCmd reads as
                    // "nothing chosen" and so opens an empty dialog.
                    info.Title = LanguageUtil.GetValue(LanguageKey.None);
                }
            }
        }

        /// <summary>
        /// 监听键盘
        /// </summary>
        private void Keyboard_KeyDown(object sender, EventSourceEventArgs<KeyDown> e)
        {
            // Every key-down event that reaches the handler is appended, so the same key can
            // appear in Keys more than once.
            Keys.Add(e.Data.Key.ToStr());
            // After the first key the handler only collects keys; the task started by the first
            // key reads the list.
            if (!IsFirst)
            {
                return;
            }

            if (IsFirst)
            {
                IsFirst = false;
            }
            //开始录制，然后执行一次之后停止
            Task.Run(() =>
            {
                // Keys pressed within about 100 ms of the first one are taken as a single
                // combination. For example, Ctrl followed by C inside that window records as Ctrl
                // plus C.
                Thread.Sleep(100);
                var info = Conventional.First(x => x.Type == LanguageKey.RecordKeyboard);
                var item = info.Items.First(x => x.Id == LanguageKey.RecordKeyboard.ToString());
                // Putting the label back returns the toggle to idle, so the next click starts a
                // fresh recording. This runs on the background thread.
                item.Label = LanguageUtil.GetValue(LanguageKey.RecordKeyboard);
                ActionDelegate.Keyboard_KeyDown -= Keyboard_KeyDown;
                // Waits a further 50 ms after detaching the handler before the collected list is
                // read.
                Thread.Sleep(50);
                // All four modifier flags start as false, so any modifier not found below stays
                // off.
                var newData = new SelectKeystrokeInfo();
                //获取控制按钮后删除
                if (Keys.Contains(KeyCode.Control.ToStr()) || Keys.Contains(KeyCode.LControl.ToStr()) || Keys.Contains(KeyCode.RControl.ToStr()))
                {
                    newData.Ctrl = true;
                    if (Keys.Contains(KeyCode.Control.ToStr()))
                    {
                        Keys.Remove(KeyCode.Control.ToStr());
                    }
                    else if (Keys.Contains(KeyCode.LControl.ToStr()))
                    {
                        Keys.Remove(KeyCode.LControl.ToStr());
                    }
                    else if (Keys.Contains(KeyCode.RControl.ToStr()))
                    {
                        Keys.Remove(KeyCode.RControl.ToStr());
                    }
                }

                if (Keys.Contains(KeyCode.Shift.ToStr()) || Keys.Contains(KeyCode.LShift.ToStr()) || Keys.Contains(KeyCode.RShift.ToStr()))
                {
                    newData.Shift = true;
                    if (Keys.Contains(KeyCode.Shift.ToStr()))
                    {
                        Keys.Remove(KeyCode.Shift.ToStr());
                    }
                    else if (Keys.Contains(KeyCode.LShift.ToStr()))
                    {
                        Keys.Remove(KeyCode.LShift.ToStr());
                    }
                    else if (Keys.Contains(KeyCode.RShift.ToStr()))
                    {
                        Keys.Remove(KeyCode.RShift.ToStr());
                    }
                }

                if (Keys.Contains(KeyCode.Alt.ToStr()) || Keys.Contains(KeyCode.LAlt.ToStr()) || Keys.Contains(KeyCode.RAlt.ToStr()))
                {
                    newData.Alt = true;
                    if (Keys.Contains(KeyCode.Alt.ToStr()))
                    {
                        Keys.Remove(KeyCode.Alt.ToStr());
                    }
                    else if (Keys.Contains(KeyCode.LAlt.ToStr()))
                    {
                        Keys.Remove(KeyCode.LAlt.ToStr());
                    }
                    else if (Keys.Contains(KeyCode.RAlt.ToStr()))
                    {
                        Keys.Remove(KeyCode.RAlt.ToStr());
                    }
                }

                // Windows keys have only left and right variants. The else branch is reached only
                // when RWin is present, because the outer check passed without LWin.
                if (Keys.Contains(KeyCode.LWin.ToStr()) || Keys.Contains(KeyCode.RWin.ToStr()))
                {
                    newData.Win = true;
                    if (Keys.Contains(KeyCode.LWin.ToStr()))
                    {
                        Keys.Remove(KeyCode.LWin.ToStr());
                    }
                    else
                    {
                        Keys.Remove(KeyCode.RWin.ToStr());
                    }
                }
                // newData.Keys refers to the same list object as Keys rather than a copy. The call
                // below serializes its current contents right away.
                newData.Keys = Keys;
                // This also runs on the background thread and updates both InputValue and Title of
                // the RecordKeyboard entry.
                UpdateClickStartRecording(info, newData);
            });
        }
    }
}
