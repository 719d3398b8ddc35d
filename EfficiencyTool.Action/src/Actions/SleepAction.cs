/*
 * Pauses the running flow for a delay in milliseconds taken from the step's inputs, either as one
 * blocking sleep or, when the Enable input is on, as one-second slices that stop early once this
 * step's wait window is no longer active.
 */
using System.Linq;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Models.Variables;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 休眠动作
    /// </summary>
    public class SleepAction : ActionBase
    {
        public override ActionType ActionType => ActionType.Sleep;

        public override void Excute()
        {
            // Sliced sleeping is on only when the Enable value is the exact string "True".
            bool isSleepAll = "True".Equals(InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.Enable))?.Value?.ToString()); ;
            int allSleep = 0;
            if (InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.Expression)) != null)
            {
                allSleep = ExpressionUtil.GetValue(InputVariables, LanguageKey.Expression, Id, VariableValueType.Int).TryInt();
            }
            // This is checked after Expression, so when a step has both inputs the Delay value is
            // used.
            if (InputVariables.FirstOrDefault(x => x.Type.Equals(LanguageKey.Delay)) != null)
            {
                allSleep = ExpressionUtil.GetValue(InputVariables, LanguageKey.Delay, Id, VariableValueType.Int).TryInt();
            }

            int sipleTime = 1000;
            // A delay of 1000 ms or less takes the single sleep below, even when slicing is on.
            if (isSleepAll && allSleep > sipleTime)
            {
                // A delay of 2500 ms gives two one-second slices and a 500 ms remainder.
                var times = allSleep / sipleTime;
                var diff = allSleep % sipleTime;
                var exitFlag = false;
                for (int i = 0; i < times; i++)
                {

                    System.Threading.Thread.Sleep(sipleTime);
                    // The wait ends if this Id has no wait window or its window has left the
                    // Active state.
                    exitFlag = GlobalVariable.WaitWindows.ContainsKey(Id) ? GlobalVariable.WaitWindows[Id].ScreenState != Stylet.ScreenState.Active : true;
                    if (exitFlag)
                    {
                        break;
                    }
                }

                // The remainder is skipped after an early exit.
                if (!exitFlag && diff > 0)
                {
                    System.Threading.Thread.Sleep(diff);
                }
                return;
            }

            if (allSleep > 0)
            {
                System.Threading.Thread.Sleep(allSleep);
            }
        }
    }
}
