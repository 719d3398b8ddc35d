/*
 * Ends the running flow by throwing ReturnException, after showing the optional 返回说明 text as an
 * error message.
 */
using System;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Control.Utils;

namespace EfficiencyTool.Action.Actions {
    public class ReturnAction : ActionBase {
        public override ActionType ActionType => ActionType.返回;

        public override void Excute() {
            var message = ExpressionUtil.GetValue(InputVariables, LanguageKey.返回说明, Id)?.ToString();
            if (!string.IsNullOrEmpty(message)) {
                CommonUtil.ShowError(message);
            }
            // This is thrown whether or not a message was shown. Its own type lets a handler tell
            // it apart from other exceptions.
            throw new ReturnException();
        }

        /// <summary>
        /// What a Return step throws to end the flow: it is no failure.
        /// </summary>
        public class ReturnException : Exception {
            public ReturnException() : base("") { }
        }
    }
}
