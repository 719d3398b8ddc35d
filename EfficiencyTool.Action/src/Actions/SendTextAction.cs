using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using WindowsInput;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 发送文本: types the text (InputKeys) into the window that has the focus.
    /// </summary>
    public class SendTextAction : ActionBase
    {
        public override ActionType ActionType => ActionType.SendText;

        public override void Excute()
        {
            var text = ExpressionUtil.GetValue(InputVariables, LanguageKey.InputKeys, Id)?.ToString();
            if (string.IsNullOrEmpty(text))
            {
                return;
            }
            Simulate.Events().Click(text).Invoke();
        }
    }
}
