/*
 * Repeats the pass handled by the base step class until the stop condition turns true, the count
 * is reached, a break is requested or IsClickF8 is set, with an optional pause in milliseconds
 * between passes. Before each pass, the counter, which starts at the initial value, is written
 * into this step's global variables named by the outputs. Continue and break requests are shared
 * sets in GlobalVariable keyed by this step's Id.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Models.Variables;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EfficiencyTool.Action.Actions {
    public class RepeatAction : AtionStepBase {
        public override ActionType ActionType => ActionType.重复执行流程;

        public override void Excute() {
            // A missing or non-numeric count, initial value or interval falls back to 0.
            var repeat = ExpressionUtil.GetValue(InputVariables, LanguageKey.循环次数, Id, VariableValueType.Int)?.ToString().TryInt() ?? 0;
            var initValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.初始值, Id, VariableValueType.Int)?.ToString().TryInt() ?? 0;
            var interval = ExpressionUtil.GetValue(InputVariables, LanguageKey.间隔, Id, VariableValueType.Int)?.ToString().TryInt() ?? 0;
            int index = 0;
            int value = initValue;
            // The stop condition is evaluated before every pass, including the first, so a
            // condition that is already true skips the loop.
            while (!ExpressionUtil.GetValue(InputVariables, LanguageKey.停止条件, Id, VariableValueType.Bool).TryBool()) {
                // A continue that is pending at the top is consumed, and the condition is checked
                // again without running a pass or advancing the counters.
                if (GlobalVariable.ContinueActions.Contains(Id)) {
                    GlobalVariable.ContinueActions.Remove(Id);
                    continue;
                }
                if (OutputVariables is not null) {
                    foreach (var variableInfo in OutputVariables) {
                        if (string.IsNullOrEmpty(variableInfo.Name?.Trim())) {
                            continue;
                        }
                        GlobalVariable.ActionGlobalVariables[Id].Variables.Where(x => x.Name == variableInfo.Name).ToList().ForEach(x => {
                            x.Value = value;
                        });
                    }
                }
                base.Excute();
                // A continue ends only this pass.
                GlobalVariable.ContinueActions.Remove(Id);
                if (GlobalVariable.BreakActions.Contains(Id)) {
                    GlobalVariable.BreakActions.Remove(Id);
                    break;
                }
                if (GlobalVariable.IsClickF8) {
                    break;
                }
                if (interval > 0) {
                    System.Threading.Thread.Sleep(interval);
                }
                value++;
                index++;
                // A negative count never ends the loop here. Example: with count 3 and initial
                // value 1, the passes see 1, 2 and 3; after the third pass index is 3 and the loop
                // ends. A count of 0 still runs one pass.
                if (repeat >= 0 && repeat <= index) {
                    break;
                }
            }
        }
    }
}
