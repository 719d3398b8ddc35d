/*
 * Performs one operation on a window: moving or resizing it, activating it, pinning or toggling
 * always-on-top, hiding, minimizing, restoring, maximizing or showing it normally, closing it, or
 * changing its opacity. Excute resolves the target handle, requires a readable title and rejects
 * this tool's own process and the explorer desktop, then switches on the Method input. Every
 * failure goes through ThrowException, which either throws when FailedStop is set or writes false
 * into the Result outputs and lets the flow continue. A successful run writes true into the Result
 * outputs instead.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.Structs;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.WinApis;
using EfficiencyTool.Control.Utils;
using WindowsInput;
using WindowsInput.Events;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    ///     窗口操作动作
    /// </summary>
    public class WindowOperationAction : ActionBase
    {
        public override ActionType ActionType => ActionType.WindowOperationAction;

        public override void Excute()
        {
            // True only when the FailedStop value's text is exactly "True"; a missing variable or
            // a null value gives false.
            var failedStop = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.FailedStop)?.Value?.ToString() == "True";

            // A Method input variable must exist, because there is no null check before reading
            // Value; its text is converted to the LanguageKey that chooses the switch case below.
            var method = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.Method)
                .Value
                .ToEnum<LanguageKey>();

            //默认是当前活动窗口
            var n = ExpressionUtil.GetValue(InputVariables, LanguageKey.Handle, Id, VariableValueType.Int, failedStop).TryInt();

            // Starts true, so a Method value that matches no case ends in a true Result.
            var isSuccess = true;
            var rootHwnd = n == 0 ? User32.GetForegroundWindow() : (IntPtr)n;

            // A handle of 0 with no foreground window gives IntPtr.Zero, which is treated as a
            // failure.
            if (rootHwnd == IntPtr.Zero)
            {
                ThrowException(failedStop, "");
                return;
            }

            //获取窗口标题
            var sb = new StringBuilder(256);
            // A failed title read counts as a failed operation; the title held in sb is reused
            // later in the always-on-top notifications.
            if (!User32.GetWindowText(rootHwnd, sb, sb.Capacity))
            {
                ThrowException(failedStop, "");
                return;
            }

            //获取窗口属于哪个线程，然后获取进程
            User32.GetWindowThreadProcessId(rootHwnd, out int processId);
            // Process.GetProcessById throws ArgumentException if the owning process has already
            // exited.
            var current = Process.GetProcessById(processId);

            // This check throws whatever FailedStop says, so the tool's own windows and the
            // desktop can never be operated on.
            if (current.ProcessName == GlobalConstant.AppName ||
                (current.ProcessName.Equals("explorer") && User32.IsDesktop(rootHwnd)))
            {
                throw new Exception(LanguageKey.NotSupportOperation.ToString());
            }

            switch (method)
            {
                case LanguageKey.Position:
                    {
                        // These four reads do not pass failedStop, unlike the Handle read above.
                        var left = ExpressionUtil.GetValue(InputVariables, LanguageKey.X, Id, VariableValueType.Int).TryInt();
                        var top = ExpressionUtil.GetValue(InputVariables, LanguageKey.Y, Id, VariableValueType.Int).TryInt();
                        var width = ExpressionUtil.GetValue(InputVariables, LanguageKey.Width, Id, VariableValueType.Int).TryInt();
                        var height = ExpressionUtil.GetValue(InputVariables, LanguageKey.Height, Id, VariableValueType.Int).TryInt();
                        // Flag 1 is SWP_NOSIZE, so a non-positive width or height only moves the
                        // window. In every branch 7 is subtracted from X, so X = 100 puts the
                        // window's left edge at 93.
                        if (width <= 0 || height <= 0)
                        {
                            isSuccess = User32.SetWindowPos(rootHwnd, (IntPtr)0, left - 7, top, width, height, 1);
                        }
                        else
                        {
                            isSuccess = User32.MoveWindow(rootHwnd, left - 7, top, width, height, true);
                        }

                        break;
                    }
                case LanguageKey.Size:
                    {
                        // Value must hold four comma-separated parts, left,top,width,height, and
                        // fewer parts throw IndexOutOfRangeException. Each part is either pixels
                        // or a percentage of the primary screen: on a 1920x1080 screen
                        // "10%,0,50%,100%" gives 192, 0, 960, 1080.
                        var text = ExpressionUtil.GetValue(InputVariables, LanguageKey.Value, Id).ToString();
                        var array = text.Split(',');
                        var rect2 = new WindowRect(GetTargetLocationValue(array[0], true),
                           GetTargetLocationValue(array[1], false),
                           GetTargetLocationValue(array[2], true),
                           GetTargetLocationValue(array[3], false));
                        if (rect2.Width <= 0 || rect2.Height <= 0)
                        {
                            isSuccess = User32.SetWindowPos(rootHwnd, (IntPtr)0, rect2.Left - 7, rect2.Top,
                                rect2.Width,
                                rect2.Height, 1);
                        }
                        else
                        {
                            isSuccess = User32.MoveWindow(rootHwnd, rect2.Left - 7, rect2.Top, rect2.Width,
                                rect2.Height, true);
                        }

                        break;
                    }
                case LanguageKey.Activate:
                    isSuccess = User32.SetForegroundWindow(rootHwnd);
                    break;
                // Pin always sets always-on-top, while Topomost below switches it to the opposite
                // of its current state and shows the window title with the new state.
                case LanguageKey.Pin:

                    isSuccess = User32.SetTopomost(rootHwnd);
                    break;
                case LanguageKey.Topomost:
                    if (User32.IsTopMost(rootHwnd))
                    {
                        isSuccess = User32.CancelTopomost(rootHwnd);
                        CommonUtil.ShowSuccess($"{sb} {LanguageUtil.GetValue(LanguageKey.Cancelled)}");
                    }
                    else
                    {
                        isSuccess = User32.SetTopomost(rootHwnd);

                        CommonUtil.ShowSuccess($"{sb} {LanguageUtil.GetValue(LanguageKey.AlwaysOnTop)}");
                    }

                    break;
                case LanguageKey.Hide:
                    // An OperateWindowType input must exist, since its Value is read without a
                    // null check; note that the Max key maps to SW_RESTORE, not SW_MAXIMIZE.
                    switch (InputVariables.FirstOrDefault(o => o.Type == LanguageKey.OperateWindowType)
                        .Value
                        .ToEnum<LanguageKey>())
                    {
                        //隐藏
                        case LanguageKey.Hide:
                            // An unlisted choice leaves the result true.
                            isSuccess = User32.ShowWindow(rootHwnd, WinapiConstant.SW_HIDE);
                            break;
                        //最小化
                        case LanguageKey.Minimized:
                            isSuccess = User32.ShowWindow(rootHwnd, WinapiConstant.SW_MINIMIZE);
                            break;
                        //还原
                        case LanguageKey.Max:
                            isSuccess = User32.ShowWindow(rootHwnd, WinapiConstant.SW_RESTORE);
                            break;
                        //最大化
                        case LanguageKey.Maximized:
                            isSuccess = User32.ShowWindow(rootHwnd, WinapiConstant.SW_MAXIMIZE);
                            break;
                        //默认
                        case LanguageKey.Normal:
                            isSuccess = User32.ShowWindow(rootHwnd, WinapiConstant.SW_SHOWNORMAL);
                            break;
                    }

                    break;
                case LanguageKey.Close:
                    // SendMessage waits until the window has handled WM_CLOSE, and a return of 0
                    // counts as success.
                    isSuccess = User32.SendMessage(rootHwnd, User32.WM_CLOSE, 0, 0) == 0;
                    break;
                case LanguageKey.Enter:
                    // PostMessage only queues WM_CLOSE, and a non-zero return counts as success.
                    // After a 300 ms wait an Enter key click is simulated, and it goes to whatever
                    // has focus at that moment.
                    isSuccess = User32.PostMessage(rootHwnd, User32.WM_CLOSE, 0, 0) != 0;
                    System.Threading.Thread.Sleep(300);
                    Simulate.Events().Click(KeyCode.Enter).Invoke();
                    break;
                //透明度
                case LanguageKey.TransparentVal:
                    // "+N" adds N to the current alpha and "-N" subtracts N, because TryInt keeps
                    // the minus sign; any other text sets the alpha directly. With a current alpha
                    // of 200, "-50" gives 150, "+80" gives 280, which is clamped to 255. A window
                    // with no alpha flag starts from 255.
                    var value = 0;
                    var text2 = InputVariables
                        .FirstOrDefault(x => x.Type == LanguageKey.Transparency)
                        ?.Value
                        ?.ToString();
                    // The Transparency value must be present, because a null text2 would make
                    // Contains throw.
                    if (text2.Contains("+"))
                    {
                        value = text2.Replace("+", "").TryInt();
                    }
                    else if (text2.Contains("-"))
                    {
                        value = text2.TryInt();
                    }

                    // This adds WS_EX_LAYERED to the existing extended style, which
                    // layered attributes require.
                    User32.SetWindowLong(rootHwnd, User32.GWL_EXSTYLE, new IntPtr(User32.GetWindowLong(rootHwnd, User32.GWL_EXSTYLE) | User32.WS_EX_LAYERED));
                    if (text2.Contains("+") || text2.Contains("-"))
                    {
                        // Reads the colour key, the current alpha and the flags; only the alpha
                        // and the flags are used.
                        User32.GetLayeredWindowAttributes(rootHwnd, out _, out var num, out var num2);
                        // LWA_ALPHA means the window already has an alpha value; otherwise the
                        // base is fully opaque, 255.
                        if (WinapiConstant.LWA_ALPHA.Equals(num2))
                        {
                            value += num;
                        }
                        else
                        {
                            value += 255;
                        }
                    }
                    else
                    {
                        value = text2.TryInt();
                    }

                    // Clamps the result to 0..255, the byte range Windows uses for layered alpha.
                    if (value < 0)
                    {
                        value = 0;
                    }
                    else if (value > 255)
                    {
                        value = 255;
                    }

                    // A colour key of 0 is passed, but because only LWA_ALPHA is given, only the
                    // alpha value takes effect.
                    isSuccess = User32.SetLayeredWindowAttributes(rootHwnd, 0, value, WinapiConstant.LWA_ALPHA);
                    break;
            }

            if (!isSuccess)
            {
                ThrowException(failedStop, "");
                return;
            }

            // Only outputs of type Result are written; any other output variables keep their
            // values.
            foreach (var info in OutputVariables)
            {
                var type = info.Type;
                if (type == LanguageKey.Result)
                {
                    info.Value = isSuccess;
                }
            }
        }

        /// <summary>
        ///     如果执行失败
        ///     [是否强制结束] -> 是：抛异常 ， 否：放行执行
        /// </summary>
        /// <param name="failedStop"></param>
        /// <param name="msg"></param>
        private void ThrowException(bool failedStop, string msg = "")
        {
            // The thrown message is empty, because the only caller always passes "".
            if (failedStop)
            {
                throw new Exception(msg);
            }

            // Without FailedStop the failure is recorded only in the Result outputs, and the
            // caller returns right after.
            foreach (var info in OutputVariables)
            {
                var type = info.Type;
                if (type == LanguageKey.Result)
                {
                    info.Value = false;
                }
            }
        }

        /// <summary>
        /// isX chooses the primary screen's width rather than its height as the base for a
        /// percentage; text without "%" is parsed as plain pixels. Multiplying before dividing
        /// truncates only once, so "33%" of 1920 gives 63360 / 100 = 633.
        /// </summary>
        public int GetTargetLocationValue(string str, bool isX)
        {
            if (isX)
            {
                if (!str.Contains("%"))
                {
                    return str.TryInt();
                }

                return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width * str.Replace("%", "").TryInt() / 100;
            }

            if (!str.Contains("%"))
            {
                return str.TryInt();
            }

            return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height * str.Replace("%", "").TryInt() / 100;
        }
    }
}
