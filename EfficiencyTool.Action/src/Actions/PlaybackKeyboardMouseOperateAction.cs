/*
 * Replays a recorded sequence of keyboard and mouse operations. The recording is stored as JSON in
 * the KeyboardMouseOperate input and is deserialized into a list of KeyboardMouseOperateInfo on a
 * RecordingKeyboardMouseOperateViewModel. That view model's PlayCmd then replays the list once per
 * cycle.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Action.ViewModels.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using System.Collections.Generic;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 历史纪录回放键盘鼠标操作
    /// </summary>
    public class PlaybackKeyboardMouseOperateAction : ActionBase
    {
        public override ActionType ActionType => ActionType.PlayBackKeyboardMouseOperate;

        public override void Excute()
        {
            var keyboardMouseOperate = ExpressionUtil.GetValue(InputVariables, LanguageKey.KeyboardMouseOperate, Id)?.ToString();

            // An empty recording ends the step before any view model is created.
            if (string.IsNullOrEmpty(keyboardMouseOperate))
            {
                return;
            }

            // Passing false as the last argument turns off error prompting for this lookup, unlike
            // the required lookups in the other actions.
            var cycleNumber = ExpressionUtil.GetValue(InputVariables, LanguageKey.CycleNumber, Id, VariableValueType.Int, false).TryInt();

            var recordingKeyboardMouseOperate = new RecordingKeyboardMouseOperateViewModel();
            recordingKeyboardMouseOperate.RecordingKeyboardMouseOperate.KeyboardMouseOperates = JsonUtil.JsonToObject<List<KeyboardMouseOperateInfo>>(keyboardMouseOperate);
            // Cycle counts below two, including zero and negative values, still play once. For
            // example, a CycleNumber of 3 plays three times and 0 plays once.
            for (var i = 0; i < (cycleNumber > 1 ? cycleNumber : 1); i++)
            {
                recordingKeyboardMouseOperate.PlayCmd();
            }
        }
    }
}
