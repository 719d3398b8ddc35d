/*
 * Drives a wait window for the running flow: the Theme input picks whether to show, refresh,
 * query, close or wait on it. The window's view model lives in the shared
 * GlobalVariable.WaitWindows dictionary under this action's Id, so separate WaitWindowAction steps
 * with the same Id act on one window. A show step (m_default or m_ok) has to run first; refresh
 * and close do nothing unless that entry exists and is Active. The m_ok, m_hidden and m_wait
 * themes read the window's OptionValue into the Value output, and m_hidden sets the boolean Result
 * output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Models.Variables;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Action.Models.Windows;
using System.ComponentModel;
using System.Windows.Interop;
using System.Windows.Threading;
using EfficiencyTool.Action.Utils;
using Stylet;
using EfficiencyTool.Action.ViewModels.Windows;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// Each call to Excute handles one theme and then writes the result and isResult locals to the
    /// output variables.
    /// </summary>
    public class WaitWindowAction : ActionBase
    {
        public override ActionType ActionType => ActionType.WaitWindowAction;

        public override void Excute()
        {
            // The Theme input is required here because its Value is read without a null check.
            var theme = InputVariables.FirstOrDefault(x => Equals(LanguageKey.Theme, x.Type)).Value.ToEnum<LanguageKey>();
            // These defaults reach the outputs unchanged for every theme that does not assign
            // them, such as m_default or m_close.
            var isResult = false;
            string result = null;
            switch (theme)
            {
                // Both themes build the window the same way. m_default opens it without blocking,
                // while m_ok opens it modally and collects the chosen option.
                case LanguageKey.m_default://默认
                case LanguageKey.m_ok://确认
                    {
                        // Values is taken as the raw input text and is not evaluated through
                        // ExpressionUtil, unlike Title and Tips.
                        var value = InputVariables.FirstOrDefault(x => Equals(LanguageKey.Values, x.Type))?.Value?.ToString();
                        var filePath =
                            ExpressionUtil.GetValue(InputVariables, LanguageKey.Window, Id)?.ToString();
                        var waitWindow = new WaitWindowModel()
                        {
                            Title = ExpressionUtil.GetValue(InputVariables, LanguageKey.Title, Id)?.ToString(),
                            Tip =
                                ExpressionUtil.GetValue(InputVariables, LanguageKey.Tips, Id)?.ToString(),
                        };
                        if (!string.IsNullOrEmpty(value))
                        {
                            // The text is read as "current/max", so "30/100" gives Value 30 and
                            // MaxValue 100. With "50", First and Last are the same piece, so both
                            // become 50.
                            var values = value.Split('/');
                            waitWindow.Value = values.First().TryDouble(-1);
                            waitWindow.MaxValue = values.Last().TryDouble(-1);
                            waitWindow.IsShowProgressBar = true;
                        }

                        // A CheckBoxs input that already holds a List<string> is passed as is. Any
                        // other value is evaluated and passed on as a string.
                        var option = InputVariables
                            .FirstOrDefault(x => Equals(LanguageKey.CheckBoxs, x.Type))
                            .Value as List<string>;
                        if (option != null)
                        {
                            waitWindow.Option = option;
                        }
                        else
                        {
                            waitWindow.Option =
                                ExpressionUtil.GetValue(InputVariables, LanguageKey.CheckBoxs, Id)?.ToString();
                        }

                        waitWindow.FontSize = ExpressionUtil.GetValue(InputVariables, LanguageKey.FontSize, Id).TryInt();
                        waitWindow.IconSize =
                            ExpressionUtil.GetValue(InputVariables, LanguageKey.IconSize, Id).TryDouble(-1);
                        waitWindow.WindowPosition = InputVariables
                            .FirstOrDefault(x => Equals(LanguageKey.WindowPosition, x.Type))
                            .Value.ToEnum<LanguageKey>();

                        waitWindow.ActivationMode = InputVariables
                            .FirstOrDefault(x => Equals(LanguageKey.ActivationMode, x.Type)).Value
                            .ToEnum<LanguageKey>();

                        // A view model is only added when none is stored under Id or the stored
                        // one is not active. The new one replaces an entry already stored under Id, so
                        // the window shown below is always the one in the dictionary.
                        if (!GlobalVariable.WaitWindows.ContainsKey(Id) || GlobalVariable.WaitWindows[Id].ScreenState != ScreenState.Active)
                        {
                            GlobalVariable.WaitWindows[Id] = new WaitWindowViewModel(waitWindow, filePath);
                        }
                        // Execute.OnUIThreadSync returns once the window is shown, so the flow
                        // goes on while the window stays open.
                        if (Equals(LanguageKey.m_default, theme))
                        {
                            Execute.OnUIThreadSync(() =>
                            {
                                ViewModelBase.WindowManger.ShowWindow(GlobalVariable.WaitWindows[Id]); //打开等待框
                            });
                        }
                        else
                        {
                            // ShowDialog only returns after the dialog closes, so the OptionValue
                            // read below holds what the user chose.
                            Execute.Dispatcher.Send(() =>
                            {
                                ViewModelBase.WindowManger.ShowDialog(GlobalVariable.WaitWindows[Id]); //打开等待框
                            });
                            result = GlobalVariable.WaitWindows[Id].WaitWindow.OptionValue;
                        }
                        break;
                    }
                case LanguageKey.m_refresh:    //刷新
                    {
                        // Refresh needs an Active window. Because this is a return and not a
                        // break, the output variables below are not written at all.
                        if (!GlobalVariable.WaitWindows.ContainsKey(Id) ||
                            GlobalVariable.WaitWindows[Id].ScreenState != ScreenState.Active)
                        {
                            return;
                        }
                        // On refresh the title goes to the view model's DisplayName, while on
                        // creation it goes to WaitWindowModel.Title.
                        GlobalVariable.WaitWindows[Id].DisplayName =
                            ExpressionUtil.GetValue(InputVariables, LanguageKey.Title, Id)?.ToString();
                        GlobalVariable.WaitWindows[Id].WaitWindow.Tip =
                            ExpressionUtil.GetValue(InputVariables, LanguageKey.Tips, Id)?.ToString();
                        var value =
                            InputVariables.FirstOrDefault(x => Equals(LanguageKey.Values, x.Type))?.Value?.ToString();
                        if (!string.IsNullOrEmpty(value))
                        {
                            // This is the same "current/max" split used when the window is shown.
                            var values = value.Split('/');
                            GlobalVariable.WaitWindows[Id].WaitWindow.Value = values.First().TryDouble(-1);
                            GlobalVariable.WaitWindows[Id].WaitWindow.MaxValue = values.Last().TryDouble(-1);
                            GlobalVariable.WaitWindows[Id].WaitWindow.IsShowProgressBar = true;
                        }

                        // Options are replaced the same way as on creation: a list is taken as is,
                        // and anything else is evaluated as text.
                        var option = InputVariables
                            .FirstOrDefault(x => Equals(LanguageKey.CheckBoxs, x.Type))
                            .Value as List<string>;
                        if (option != null)
                        {
                            GlobalVariable.WaitWindows[Id].WaitWindow.Option = option;
                        }
                        else
                        {
                            GlobalVariable.WaitWindows[Id].WaitWindow.Option =
                                ExpressionUtil.GetValue(InputVariables, LanguageKey.CheckBoxs, Id)?.ToString();

                        }
                        GlobalVariable.WaitWindows[Id].WaitWindow.FontSize = ExpressionUtil.GetValue(InputVariables, LanguageKey.FontSize, Id).TryInt();
                        GlobalVariable.WaitWindows[Id].WaitWindow.IconSize =
                            ExpressionUtil.GetValue(InputVariables, LanguageKey.IconSize, Id).TryDouble(-1);

                        var filePath =
                            ExpressionUtil.GetValue(InputVariables, LanguageKey.Window, Id)?.ToString();
                        // Initialize runs after all fields are updated and receives the newly
                        // evaluated Window path.
                        GlobalVariable.WaitWindows[Id].Initialize(filePath);
                        break;
                    }
                case LanguageKey.m_hidden:
                    {
                        // Result is true when the window is missing or no longer Active. For
                        // example, after the user closes it, isResult is true and the entry still
                        // exists, so its OptionValue is returned.
                        isResult = !GlobalVariable.WaitWindows.ContainsKey(Id) ||
                                   GlobalVariable.WaitWindows[Id].ScreenState != ScreenState.Active;
                        if (isResult && GlobalVariable.WaitWindows.ContainsKey(Id))
                        {
                            result = GlobalVariable.WaitWindows[Id].WaitWindow.OptionValue;
                        }
                        break;
                    }
                case LanguageKey.m_close:
                    {
                        if (GlobalVariable.WaitWindows.ContainsKey(Id) &&
                            Equals(ScreenState.Active, GlobalVariable.WaitWindows[Id].ScreenState))
                        {
                            // Only an Active window is closed. A missing or inactive one is left
                            // alone without an error.
                            GlobalVariable.WaitWindows[Id].Close(null);
                        }
                        break;
                    }
                case LanguageKey.m_wait: //等待隐藏
                    {
                        // This polls every 100 ms on the calling thread. It blocks until the
                        // window leaves the Active state or its entry is removed.
                        while (GlobalVariable.WaitWindows.ContainsKey(Id) &&
                               GlobalVariable.WaitWindows[Id].ScreenState == ScreenState.Active)
                        {
                            System.Threading.Thread.Sleep(100);
                        }
                        // The entry can be gone once the loop ends, so OptionValue is read only
                        // when it still exists. Otherwise result stays null.
                        if (GlobalVariable.WaitWindows.ContainsKey(Id))
                        {
                            result = GlobalVariable.WaitWindows[Id].WaitWindow.OptionValue;
                        }
                        break;
                    }
            }

            // Only outputs of type Value and Result are written. Any other output variable keeps
            // its previous value.
            foreach (var variableInfo in OutputVariables)
            {
                switch (variableInfo.Type)
                {
                    case LanguageKey.Value:
                        variableInfo.Value = result;
                        break;
                    case LanguageKey.Result:
                        variableInfo.Value = isResult;
                        break;
                }
            }
        }
    }
}
