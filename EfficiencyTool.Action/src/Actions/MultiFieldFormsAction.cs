/*
 * Runs a multi-field form step. It reads the step's input variables into two flags, a fill mode
 * and several evaluated settings, then branches on the mode. Only the FillOutForm mode does more:
 * it builds a FillOutFormViewModel from the step Id and a file name and shows it as a modal dialog
 * on the UI dispatcher. The yes and no modes return without further work.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Action.ViewModels.Windows;
using EfficiencyTool.Common.Enums;
using System.Linq;
using Stylet;
using EfficiencyTool.Common.Extends;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 多字段表单
    /// </summary>
    public class MultiFieldFormsAction : ActionBase
    {
        public override ActionType ActionType => ActionType.MultiFieldForms;

        public override void Excute()
        {
            // A flag counts as set only when the stored value's text is exactly "True". A missing
            // variable or a null value gives false.
            var promptError = "True".Equals(InputVariables.FirstOrDefault(x => LanguageKey.PromptError.Equals(x.Type))?.Value?.ToString());
            var fuzzyMatching = "True".Equals(InputVariables.FirstOrDefault(x => LanguageKey.FuzzyMatching.Equals(x.Type))?.Value?.ToString());
            // Unlike the flag lookups above, this one has no null-conditional, so the fill-mode
            // variable must be present with a value that converts to a LanguageKey.
            var scenario = InputVariables.FirstOrDefault(x => LanguageKey.FillOutFormMode.Equals(x.Type)).Value.ToEnum<LanguageKey>();

            var NewLineReplacementValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.NewLineReplacement, Id, VariableValueType.String, promptError)?.ToString();
            var interval = ExpressionUtil.GetValue(InputVariables, LanguageKey.Interval, Id, VariableValueType.String, promptError)?.ToString();
            // -1 is passed to TryDouble as the fallback for a value that cannot be read as a
            // number.
            var waitTime = ExpressionUtil.GetValue(InputVariables, LanguageKey.WaitTime, Id, VariableValueType.Double, promptError).TryDouble(-1);
            var timeOut = ExpressionUtil.GetValue(InputVariables, LanguageKey.Timeout, Id, VariableValueType.Double, promptError).TryDouble(-1);
            var whetherReloadHtml = ExpressionUtil.GetValue(InputVariables, LanguageKey.WhetherReloadHtml, Id, VariableValueType.Boolean, promptError).TryBool();
            switch (scenario)
            {
                case LanguageKey.yes:
                    break;
                case LanguageKey.no:
                    break;
                case LanguageKey.FillOutForm:
                    var filename = InputVariables.FirstOrDefault(x => LanguageKey.filename.Equals(x.Type))?.Value?.ToString();
                    var multiFieldFormsWindow = new FillOutFormViewModel(Id, filename);
                    bool? result = null;
                    // Send runs the dialog on the UI thread and blocks this thread until the
                    // window closes, so the step ends only after the user closes the form.
                    Execute.Dispatcher.Send(() => {
                        result = ViewModelBase.WindowManger.ShowDialog(multiFieldFormsWindow);
                    });
                    break;
            }
        }
    }
}
