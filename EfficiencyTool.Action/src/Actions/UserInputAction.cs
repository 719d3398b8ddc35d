/*
 * Shows a user-input dialog for a workflow step and writes the result into output variables.
 * Excute reads the IntputType variable to get the content type, builds a UserInputModel through
 * GetUserInput from the input variables, then shows UserInputViewModel modally on the Stylet
 * dispatcher. The dialog result and the model's Content then fill the output variables. If the
 * FileAfterStop option is set and the dialog did not return true, an exception ends the step
 * before any output is written.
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
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.WinApis;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace EfficiencyTool.Action.Actions
{
    public class UserInputAction : ActionBase
    {
        public override ActionType ActionType => ActionType.UserInputAction;

        public override void Excute()
        {
            // Without an IntputType input variable the step does nothing: no dialog is shown and
            // no outputs are set.
            var dataSearchJsonVar = InputVariables.FirstOrDefault(x => LanguageKey.IntputType.Equals(x.Type));
            if (null == dataSearchJsonVar) return;
            bool? dialogResult = false;
            // Enum.Parse throws ArgumentException when the stored value is not the name of a
            // LanguageKey member.
            var type = (LanguageKey)Enum.Parse(typeof(LanguageKey), dataSearchJsonVar.Value.ToString());
            UserInputModel m = this.GetUserInput();
            JsonUtil.ObjectToJson(m);
            m.ContentType = type;
            // Send runs the delegate on the UI thread and returns after it finishes, so
            // dialogResult already holds the dialog's result on the following lines.
            Stylet.Execute.Dispatcher.Send(new System.Action(() =>
            {
                dialogResult = ViewModelBase.WindowManger.ShowDialog(new UserInputViewModel(m));
            }));

            // Throwing before the output loop means a stopped step sets no output variables at
            // all.
            if (m.FileAfterStop) if (dialogResult != true) throw new Exception("");

            foreach (var item in OutputVariables)
            {
                switch (item.Type)
                {
                    case LanguageKey.IsSuccess:
                        // true.Equals on the nullable result is true only for true; false and null
                        // both give false, and IsCancel below gets the opposite, so a null result
                        // counts as a cancel.
                        item.Value = true.Equals(dialogResult);
                        break;
                    case LanguageKey.OutputXYVariable:
                    case LanguageKey.TextOutput:
                    case LanguageKey.TextInputResponse:
                        // All three keys receive the same text, the model's Content after the
                        // dialog, which starts out as the DefaultValue input.
                        item.Value = m.Content;
                        break;
                    case LanguageKey.IsCancel:
                        item.Value = !true.Equals(dialogResult);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Collects the dialog settings from the input variables; each expression-backed field is
        /// null when its variable yields no value.
        /// </summary>
        public UserInputModel GetUserInput()
        {
            UserInputModel info = new UserInputModel();
            info.Tip = ExpressionUtil.GetValue(InputVariables, LanguageKey.TipText, Id)?.ToString();
            info.Content = ExpressionUtil.GetValue(InputVariables, LanguageKey.DefaultValue, Id)?.ToString();
            // TextSelection holds a JSON list of MultipleSelectInfo, and only each entry's Id is
            // kept in TextSelectionTools.
            var textSelection = InputVariables.FirstOrDefault(x => LanguageKey.TextSelection.Equals(x.Type))?.Value?.ToString();
            if (!string.IsNullOrEmpty(textSelection))
            {
                info.TextSelectionTools.AddRange(JsonUtil.JsonToObject<List<MultipleSelectInfo>>(textSelection).Select(x => x.Id).ToList());
            }

            info.ValidationExpression = ExpressionUtil.GetValue(InputVariables, LanguageKey.ValidationExpression, Id)?.ToString();
            var errotText = ExpressionUtil.GetValue(InputVariables, LanguageKey.ErrorStr, Id)?.ToString();
            // An empty error text leaves the model's own ErrorStr in place instead of clearing it.
            if (!string.IsNullOrEmpty(errotText)) info.ErrorStr = errotText;
            info.HelpLink = ExpressionUtil.GetValue(InputVariables, LanguageKey.LinkCourses, Id)?.ToString();
            info.IsHasContent = GetBool(LanguageKey.ShowDefaultText);
            info.FontFamily = ExpressionUtil.GetValue(InputVariables, LanguageKey.FontFamily, Id)?.ToString();
            var load = InputVariables.FirstOrDefault(x => LanguageKey.WindowPosition.Equals(x.Type))?.Value?.ToString();
            if(!string.IsNullOrEmpty(load))
            {
                var loadLanguageKey = (LanguageKey)Enum.Parse(typeof(LanguageKey), load);
                // Most positions are fixed offsets from the primary screen's bounds; with a 1920
                // by 1080 primary screen, TextBoxBottomCenter gives Left (1920 - 516) / 2 = 702
                // and Top 1080 - 247 = 833.
                switch (loadLanguageKey)
                {
                    case LanguageKey.TopLeft: 
                        info.Left = 0;
                        info.Top = 0;
                        break;
                    case LanguageKey.TextBoxCenterScreen:
                        info.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        break;
                    case LanguageKey.CurrentMousePosition:
                        // Both coordinates are shifted from ViewModelBase.X and Y: X 1000 and Y
                        // 600 give Left 484 and Top 353, and the results go negative when X or Y
                        // are smaller than the offsets.
                        info.Left = ViewModelBase.X - 516;
                        info.Top = ViewModelBase.Y - 247;
                        break;
                    case LanguageKey.TextBoxBottom:
                         info.Left = 0;
                         info.Top = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 247;
                        break;
                    case LanguageKey.CurrentWindowCenter: 
                        // Unlike CurrentMousePosition, these coordinates are used without any
                        // offset.
                        info.Left = ViewModelBase.X;
                        info.Top = ViewModelBase.Y;
                        break;
                    case LanguageKey.TextBoxCenterTop:
                        info.Left = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - 516) / 2;
                        info.Top = 0;
                        break;
                    case LanguageKey.TextBoxTopRight:
                        info.Left = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - 516;
                        info.Top = 0;
                        break;
                    case LanguageKey.TextBoxBottomCenter:
                        info.Left = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - 516) / 2;
                        info.Top = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 247;
                        break;
                    case LanguageKey.TextBoxBottomRight:
                         info.Left = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - 516;
                         info.Top = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 247;
                     break; 
                    // A position value not listed above leaves Left, Top and WindowStartupLocation
                    // at the model's defaults; a name that is not a LanguageKey member makes
                    // Enum.Parse throw before the switch.
                    default:
                        break;
                }
            }
            else
            {
                // With no WindowPosition input the dialog is centred on the screen.
                info.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }

            // Stored as the raw variable text, not evaluated through ExpressionUtil like Tip or
            // Content.
            info.InputMethodStatus = InputVariables.FirstOrDefault(x => LanguageKey.InputMethodStatus.Equals(x.Type))?.Value?.ToString();
            info.ResumeActiveWindow = GetBool(LanguageKey.ResumeActiveWindow);
            info.LoseFocusAfterCloseWindow = GetBool(LanguageKey.LoseFocusAfterCloseWindow);
            info.FileAfterStop = GetBool(LanguageKey.FileAfterStop);
            return info;
        }
    }
}
