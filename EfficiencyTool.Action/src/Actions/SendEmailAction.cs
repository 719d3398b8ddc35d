/*
 * Builds an EmailInfo from the action's input variables, sends it through EmailUtil and reports
 * the outcome in the IsSuccess output. Each field is evaluated through ExpressionUtil.GetValue
 * with the action Id and the script flag passed as failedStop. The port and the two switches are
 * requested as number or bool values and then converted. A failed send in script mode throws with
 * the returned message instead of only setting the flag.
 */
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Utils;
using System;
using System.Linq;
using EfficiencyTool.Action.Bases;

namespace EfficiencyTool.Action.Actions
{
    public class SendEmailAction : ActionBase
    {
        public override ActionType ActionType => ActionType.SendEmailAction;

        public override void Excute()
        {
            // Script mode applies only when the value's text is exactly "True". It also decides
            // whether a failed send throws below.
            var isScript = InputVariables.FirstOrDefault(x => x.Type == LanguageKey.Variable_IsScript)?.Value?.ToString() == "True";

            var email = new EmailInfo();

            email.EmailServer = ExpressionUtil.GetValue(InputVariables, LanguageKey.EmailServer, Id, failedStop: isScript)?.ToString();
            // Requested as a Number and then converted with TryInt, in the same way the bool
            // settings use TryBool.
            email.Port = ExpressionUtil.GetValue(InputVariables, LanguageKey.EmailPort, Id, valueType: VariableValueType.Number, failedStop: isScript).TryInt();
            email.IsUseEncryptConnection = ExpressionUtil.GetValue(InputVariables, LanguageKey.EmailIsUseEncryptConnection, Id, valueType: VariableValueType.Bool, failedStop: isScript).TryBool();

            email.Account = ExpressionUtil.GetValue(InputVariables, LanguageKey.EmailAccount, Id, failedStop: isScript)?.ToString();
            email.Password = ExpressionUtil.GetValue(InputVariables, LanguageKey.EmailPassword, Id, failedStop: isScript)?.ToString();
            email.SendingEmail = ExpressionUtil.GetValue(InputVariables, LanguageKey.EmailSendingEmail, Id, failedStop: isScript)?.ToString();
            email.SenderName = ExpressionUtil.GetValue(InputVariables, LanguageKey.SenderName, Id, failedStop: isScript)?.ToString();
            // The recipient, copy and blind-copy lists are passed on as single strings and are not
            // split here.
            email.Addressee = ExpressionUtil.GetValue(InputVariables, LanguageKey.Addressee, Id, failedStop: isScript)?.ToString();
            email.CarbonCopy = ExpressionUtil.GetValue(InputVariables, LanguageKey.CarbonCopy, Id, failedStop: isScript)?.ToString();
            email.Bcc = ExpressionUtil.GetValue(InputVariables, LanguageKey.Bcc, Id, failedStop: isScript)?.ToString();
            email.EmailTopic = ExpressionUtil.GetValue(InputVariables, LanguageKey.EmailTopic, Id, failedStop: isScript)?.ToString();
            email.EmailBody = ExpressionUtil.GetValue(InputVariables, LanguageKey.EmailBody, Id, failedStop: isScript)?.ToString();
            email.Annex = ExpressionUtil.GetValue(InputVariables, LanguageKey.Annex, Id, failedStop: isScript)?.ToString();
            email.IsContentIsHTML = ExpressionUtil.GetValue(InputVariables, LanguageKey.EmailIsContentIsHTML, Id, valueType: VariableValueType.Bool, failedStop: isScript).TryBool();


            (var isSuccess, var msg) = new EmailUtil().SendEmail(email);

            // In a script the send error becomes an exception carrying EmailUtil's message, so the
            // run stops. Interactive runs only see IsSuccess set to false.
            if (!isSuccess && isScript)
            {
                throw new Exception(msg);
            }

            // Only an IsSuccess output is written, and other output variables keep their values.
            foreach (var v in OutputVariables)
            {
                switch (v.Type)
                {
                    case LanguageKey.IsSuccess: v.Value = isSuccess; break;
                }
            }


        }
    }
}
