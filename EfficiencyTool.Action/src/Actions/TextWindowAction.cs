/*
 * Shows a window with a text and a title taken from the action's inputs; the view model is created
 * and shown through Stylet's dispatcher so the work runs on the UI thread.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Action.ViewModels.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using Stylet;
using System;
using System.Linq;

namespace EfficiencyTool.Action.Actions
{
    public class TextWindowAction : ActionBase
    {
        public override ActionType ActionType => ActionType.TextWindow;

        public override void Excute()
        {
            var text = ExpressionUtil.GetValue(InputVariables, LanguageKey.Text, Id)?.ToString();
            var title = ExpressionUtil.GetValue(InputVariables, LanguageKey.Title, Id)?.ToString();
            // The window stays on top only when the IsTopmost value is exactly "Yes"; a missing
            // variable or any other text leaves it a normal window.
            var topmost = "Yes" == InputVariables.FirstOrDefault(x => LanguageKey.IsTopmost.Equals(x.Type))?.Value?.ToString();
            Execute.Dispatcher.Send(() => ViewModelBase.WindowManger.ShowWindow(new TextViewModel(text, title,topmost)));
        }
    }
}
