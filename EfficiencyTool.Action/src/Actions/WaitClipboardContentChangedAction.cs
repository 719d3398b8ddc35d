/*
 * Waits for a new clipboard entry and reports through IsSuccess whether one was found. When a
 * maximum wait is set, it polls GlobalVariable.ClipboardInfos every 100 ms for an entry newer than
 * a cutoff until the wait runs out. With no wait set it takes the newest entry at once.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using System;
using System.Linq;
using System.Threading;

namespace EfficiencyTool.Action.Actions
{
    public class WaitClipboardContentChangedAction : ActionBase
    {
        public override ActionType ActionType => ActionType.WaitClipboardContentChanged;

        public override void Excute()
        {
            // The flag compares against "True", the text bool.ToString produces, and is passed as
            // the last argument of both GetValue calls.
            var isTextData = "True".Equals(InputVariables.FirstOrDefault(x => LanguageKey.FileAfterStop.Equals(x.Type))?.Value?.ToString());

            // Seconds become milliseconds, so 2.5 gives 2500 and the loop below polls at most 25
            // times; -1 is the fallback given to TryDouble, which makes the wait non-positive.
            var maxWaitTime = (ExpressionUtil
                .GetValue(InputVariables, LanguageKey.MaxWaitingTime, Id, VariableValueType.Double, isTextData).TryDouble(-1) * 1000).TryInt();

            var intervalTimes =
                ExpressionUtil
                    .GetValue(InputVariables, LanguageKey.WaitingInterval, Id, VariableValueType.Int, isTextData).TryInt();

            Common.Models.DataStructures.ClipboardInfo clipboardInfo = null;
            if (maxWaitTime <= 0)
            {
                // Without a wait the newest clipboard entry is taken; an empty list gives null.
                clipboardInfo = GlobalVariable.ClipboardInfos.LastOrDefault();
            }
            else
            {
                // The cutoff lies intervalTimes before now, so an entry stamped shortly before
                // this call also counts as new.
                var timestamp = DateTime.Now.ToTimestamp() - intervalTimes;
                for (int i = 0; i < maxWaitTime; i += 100)
                {
                    // Any exception while reading the list is ignored, and the poll is retried
                    // after the next sleep.
                    try
                    {
                        clipboardInfo = GlobalVariable.ClipboardInfos
                            .Where(x => x.Timestamp > timestamp)
                            .LastOrDefault();
                    }
                    catch
                    {
                    }
                    if (clipboardInfo != null)
                        break;

                    Thread.Sleep(100);
                }
            }

            foreach (var item in OutputVariables)
            {
                switch (item.Type)
                {
                    case LanguageKey.IsSuccess:
                        item.Value = clipboardInfo != null;
                        break;
                }
            }
        }
    }
}
