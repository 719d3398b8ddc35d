/*
 * Puts back in the foreground the window whose handle is held in
 * GlobalVariable.ShowBeforeForegroundWindow, through the Win32 SetForegroundWindow call.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.WinApis;
using System;

namespace EfficiencyTool.Action.Actions {
    public class RestoreActiveWindowAction : ActionBase {
        public override ActionType ActionType => ActionType.还原活跃窗口;

        public override void Excute() {
            User32.SetForegroundWindow(GlobalVariable.ShowBeforeForegroundWindow);
        }
    }
}
