/*
 * Shows a selection-list dialog and writes the user's choice into output variables. Excute builds
 * a UserSelectionModel from the input variables and shows UserSelectionViewModel modally on the
 * Stylet dispatcher. It then fills the outputs from the dialog result and the chosen OptionValue.
 * Unless stopped, it finally brings the main window of the process recorded in GlobalVariable to
 * the foreground.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Models.Windows;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Action.ViewModels.Windows;
using EfficiencyTool.Common;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.WinApis;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace EfficiencyTool.Action.Actions
{
    public class UserSelectionAction : ActionBase
    {
        public override ActionType ActionType => ActionType.UserSelectionAction;

        public override void Excute()
        {
            // IntputType and SelectXValue inputs must exist, since their FirstOrDefault results
            // are dereferenced without a null check.
            var userSelection = new UserSelectionModel()
            {
                Id = Id,
                Type = InputVariables.FirstOrDefault(x => LanguageKey.IntputType.Equals(x.Type)).Value.ToString().ToEnum<LanguageKey>(),
                Title = ExpressionUtil.GetValue(InputVariables, LanguageKey.TitleOnSelectionList, Id)?.ToString(),
                Tip = ExpressionUtil.GetValue(InputVariables, LanguageKey.TipsOnSelectionList, Id)?.ToString(),
            };
            var options = InputVariables.FirstOrDefault(x => LanguageKey.SelectXValue.Equals(x.Type)).Value;
            // A List<string> value is used directly as the options; any other value is evaluated
            // as an expression and passed on as text.
            if (options is List<string> optionsList)
            {
                userSelection.Option = optionsList;
            }
            else
            {
                userSelection.Option = ExpressionUtil.GetValue(InputVariables, LanguageKey.SelectXValue, Id)?.ToString();
            }
            userSelection.DefaultValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.DefaultValue, Id)?.ToString();

            var fileAfterStop = InputVariables.FirstOrDefault(x => LanguageKey.FileAfterStop.Equals(x.Type))?.Value;
            // A FileAfterStop value that is present must be a boxed bool, or the cast throws.
            bool forcedTermination = fileAfterStop != null && (bool)fileAfterStop;
            bool? dialogResult = default;
            var viewModel = new UserSelectionViewModel(userSelection);
            Stylet.Execute.Dispatcher.Send(new System.Action(() =>
            {
                dialogResult = ViewModelBase.WindowManger.ShowDialog(viewModel);
            }));


            // Outputs are written before the termination check, so they are set even when the step
            // then throws.
            foreach (var item in OutputVariables)
            {
                switch (item.Type)
                {
                    case LanguageKey.BooleanResponse:
                        // Only a true result counts; false or null gives false.
                        item.Value = true.Equals(dialogResult);
                        break;
                    case LanguageKey.TextSelectionResponse:
                        item.Value = userSelection.OptionValue;
                        break;
                    case LanguageKey.VariableResponse2:
                        // The index is -1 if no option matches the chosen value, for instance after a
                        // cancel with no default; with duplicate values the index of the first
                        // match is returned.
                        item.Value = userSelection.Options.IndexOf(userSelection.Options.FirstOrDefault(x => x.Value == userSelection.OptionValue));
                        break;
                    default:
                        break;
                }
            }

            if (forcedTermination)
            {
                // A stopped step also skips the focus restore below.
                if (dialogResult != true) throw new System.Exception("");
            }

            int processId = Common.Models.Variables.GlobalVariable.CurrentWindowProcessId;
            // Process.GetProcessById throws ArgumentException when no process with that id is
            // running.
            User32.SetForegroundWindow(Process.GetProcessById(processId).MainWindowHandle);
        }
    }
}
