using System.Collections.Generic;
using System.Linq;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using WindowsInput;
using WindowsInput.Events;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 模拟按键: plays the key sequence (InputKeys, a JSON list of SimulateKeysInfo) in order: a
    /// chord such as "Control＋C" is pressed together, a wait is in milliseconds, a text is typed.
    /// </summary>
    public class SimulateKeysAction : ActionBase
    {
        public override ActionType ActionType => ActionType.SimulateKeys;

        public override void Excute()
        {
            // The list is JSON, so it is read as stored and not expanded as an expression.
            var json = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.InputKeys)?.Value?.ToString();
            if (string.IsNullOrEmpty(json))
            {
                return;
            }
            var events = Simulate.Events();
            foreach (var order in JsonUtil.JsonToObject<List<SimulateKeysInfo>>(json))
            {
                switch (order.Type)
                {
                    case SimulateKeysType.HotKey:
                        events.Click(order.Value.Split(GlobalConstant.HotkeySeparator.First())
                            .Select(x => x.ToEnum<KeyCode>()).ToArray());
                        break;
                    case SimulateKeysType.WaitTime:
                        events.Wait(order.Value.TryInt());
                        break;
                    case SimulateKeysType.Text:
                        events.Click(order.Value ?? "");
                        break;
                }
            }
            events.Invoke();
        }
    }
}
