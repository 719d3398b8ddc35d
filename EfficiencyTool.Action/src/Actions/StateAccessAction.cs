/*
 * Runs one state-access step for an action, picking its behaviour from the ActionType input
 * variable. Per-action state is loaded as a StateAccessInfo from the StateAccess entry of the
 * action record's ExtendedFields JSON, and written back through
 * ActionInfoSqliteHelper.UpdateStateAccessInfo. Global state is a key/value store shared through
 * GlobalStateInfoSqliteHelper. The read modes can fall back to a default value and then to a user
 * input dialog. Every mode leaves its value in resultValue, which the IsEmpty, IsSuccess and
 * StateValue output variables are filled from at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Models.Variables;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Action.ViewModels.Windows;

using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Utils;
using HtmlAgilityPack;
using RestSharp;

using Stylet;
using System.Drawing;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 状态存取
    /// </summary>
    public class StateAccessAction : ActionBase
    {
        public override ActionType ActionType => ActionType.StateAccess;

        public override void Excute()
        {
            var globalStateHelper = new GlobalStateInfoSqliteHelper();
            // The step Id is mapped through GlobalVariable.ActionIds to the database id of the
            // owning action, and that id is used both to load and to save per-action state.
            var actionId = GlobalVariable.ActionIds[Id];
            var actionHelper = new ActionInfoSqliteHelper();
            var dbAction = actionHelper.GetActionById(actionId);
            StateAccessInfo stateAccessInfo = null;
            var dicExtens = new Dictionary<ExtendedFieldType, string>();
            // stateAccessInfo stays null when ExtendedFields is empty or has no StateAccess entry.
            // The read branches treat null as "nothing saved", and the write branches create a new
            // instance.
            if (!string.IsNullOrEmpty(dbAction.ExtendedFields))
            {
                dicExtens = JsonUtil.JsonToObject<Dictionary<ExtendedFieldType, string>>(dbAction.ExtendedFields);
                if (dicExtens.ContainsKey(ExtendedFieldType.StateAccess))
                {
                    stateAccessInfo = JsonUtil.JsonToObject<StateAccessInfo>(dicExtens[ExtendedFieldType.StateAccess]);
                }
            }

            // First throws InvalidOperationException when no ActionType input variable exists, so
            // that variable is required.
            var actionType = InputVariables.First(x => x.Type == LanguageKey.ActionType).Value.ToEnum<LanguageKey>();
            string resultValue = null;
            string stateKey = null;

            switch (actionType)
            {
                // RecordState reads a value saved by SaveState for this same action.
                case LanguageKey.RecordState:
                    {
                        if (stateAccessInfo == null)
                        {
                            resultValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.DefaultValue, Id)?.ToString();
                        }
                        else
                        {
                            stateKey = ExpressionUtil.GetValue(InputVariables, LanguageKey.StateKey, Id)?.ToString();
                            // The saved value wins only for a non-empty key that exists in States.
                            // For example, with States {"a":"1"} a StateKey of "a" gives "1",
                            // while "b" or an empty key gives the DefaultValue.
                            if (!string.IsNullOrEmpty(stateKey) && stateAccessInfo.States.ContainsKey(stateKey))
                            {
                                resultValue = stateAccessInfo.States[stateKey];
                            }
                            else
                            {
                                resultValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.DefaultValue, Id)?.ToString();
                            }
                        }
                        // The dialog is a last resort: it appears only if both the saved value and
                        // the default are null or empty.
                        if (string.IsNullOrEmpty(resultValue))
                        {
                            var isUserInput = "True";
                            var varInfo = InputVariables.FirstOrDefault(x => object.Equals(LanguageKey.IsUserInput, x.Type));
                            // The flag must turn into exactly the string "True", which is what a
                            // boolean true gives from ToString. A missing IsUserInput variable
                            // gives null, so no dialog is shown.
                            if (object.Equals(isUserInput, varInfo?.Value?.ToString()))
                            {
                                var viewModel = new UserInputViewModel(null);
                                viewModel.UserInput.Tip = ExpressionUtil.GetValue(InputVariables, LanguageKey.InputTip, Id)?.ToString();
                                bool? result = null;
                                // Stylet's Send runs the delegate on the UI dispatcher and waits
                                // for it, so result is already set when it is checked on the next
                                // lines.
                                Execute.Dispatcher.Send
                                       (
                                            delegate
                                            {
                                                result = ViewModelBase.WindowManger.ShowDialog(viewModel);
                                            }
                                        );

                                // If the dialog is cancelled or closed, the method returns at once
                                // and the output loop is skipped, so the output variables keep
                                // whatever values they had.
                                if (result != true)
                                {
                                    return;
                                }

                                resultValue = viewModel.UserInput.Content;
                            }
                        }
                    }
                    break;
                // SaveState writes the key and value into this action's States dictionary,
                // replacing any earlier value for that key, and persists the whole
                // StateAccessInfo. resultValue is the stored value, so the outputs reflect what
                // was saved.
                case LanguageKey.SaveState:
                    {
                        if (stateAccessInfo == null)
                        {
                            stateAccessInfo = new StateAccessInfo();
                        }
                        stateKey = ExpressionUtil.GetValue(InputVariables, LanguageKey.StateKey, Id)?.ToString();
                        resultValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.StateValue, Id)?.ToString();
                        stateAccessInfo.States[stateKey] = resultValue;
                        actionHelper.UpdateStateAccessInfo(actionId, stateAccessInfo);
                    }
                    break;
                // ReadGlobalState looks in the shared global store instead of this action's
                // States. A missing record or an empty stored value falls back to DefaultValue.
                case LanguageKey.ReadGlobalState:
                    {
                        stateKey = ExpressionUtil.GetValue(InputVariables, LanguageKey.StateKey, Id)?.ToString();
                        if (string.IsNullOrEmpty(stateKey))
                        {
                            resultValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.DefaultValue, Id)?.ToString();
                        }
                        else
                        {
                            resultValue = globalStateHelper.GetGlobalStateByKey(stateKey)?.Value;
                            if (string.IsNullOrEmpty(resultValue))
                            {
                                resultValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.DefaultValue, Id)?.ToString();
                            }
                        }
                        // The same prompt rules as RecordState apply: a still-empty value,
                        // IsUserInput set to "True", and an early return on cancel.
                        if (string.IsNullOrEmpty(resultValue))
                        {
                            var isUserInput = "True";
                            var varInfo = InputVariables.FirstOrDefault(x => object.Equals(LanguageKey.IsUserInput, x.Type));
                            if (object.Equals(isUserInput, varInfo?.Value?.ToString()))
                            {
                                var viewModel = new UserInputViewModel(null);
                                viewModel.UserInput.Tip = ExpressionUtil.GetValue(InputVariables, LanguageKey.InputTip, Id)?.ToString();
                                bool? result = null;
                                Execute.Dispatcher.Send
                                       (
                                            delegate
                                            {
                                                result = ViewModelBase.WindowManger.ShowDialog(viewModel);
                                            }
                                        );

                                if (result != true)
                                {
                                    return;
                                }

                                resultValue = viewModel.UserInput.Content;
                            }
                        }
                    }
                    break;
                // The icon and menu modes change how the action is shown rather than producing a
                // value. resultValue stays null, so IsEmpty becomes true and IsSuccess false.
                case LanguageKey.DynamicIconText:
                    {
                        if (stateAccessInfo == null)
                        {
                            stateAccessInfo = new StateAccessInfo();
                        }
                        // Logo is created only when absent, so an Icon set earlier by
                        // DynamicIconUrl is kept; only the text and the two colours are
                        // overwritten here.
                        if (stateAccessInfo.Logo == null)
                        {
                            stateAccessInfo.Logo = new StateAccessLogoInfo();
                        }
                        stateAccessInfo.Logo.Text = ExpressionUtil.GetValue(InputVariables, LanguageKey.Text, Id)?.ToString();
                        stateAccessInfo.Logo.Color = ExpressionUtil.GetValue(InputVariables, LanguageKey.BackColor, Id)?.ToString();
                        stateAccessInfo.Logo.FontColor = ExpressionUtil.GetValue(InputVariables, LanguageKey.FontColor, Id)?.ToString();
                        actionHelper.UpdateStateAccessInfo(actionId, stateAccessInfo);
                        // After persisting, a RefreshAction message carrying actionId is published
                        // on the main window token so the displayed action can be redrawn from the
                        // updated data.
                        ViewModelBase.EventAggregator.Publish(new Dictionary<string, object>
                        {
                            {"RefreshAction",actionId },
                        }, EventAggregatorToken.MainWindowViewModelToken);
                    }
                    break;
                case LanguageKey.DynamicIconUrl:
                    {
                        if (stateAccessInfo == null)
                        {
                            stateAccessInfo = new StateAccessInfo();
                        }
                        if (stateAccessInfo.Logo == null)
                        {
                            stateAccessInfo.Logo = new StateAccessLogoInfo();
                        }
                        // Only Icon is replaced, so text and colours set by DynamicIconText stay
                        // in place.
                        stateAccessInfo.Logo.Icon = ExpressionUtil.GetValue(InputVariables, LanguageKey.IconPath, Id)?.ToString();
                        actionHelper.UpdateStateAccessInfo(actionId, stateAccessInfo);
                        ViewModelBase.EventAggregator.Publish(new Dictionary<string, object>
                        {
                            {"RefreshAction",actionId },
                        }, EventAggregatorToken.MainWindowViewModelToken);
                    }
                    break;
                case LanguageKey.AttachMenu:
                    {
                        if (stateAccessInfo == null)
                        {
                            stateAccessInfo = new StateAccessInfo();
                        }
                        // The attached menu content is stored as a plain string on StateAccessInfo
                        // and persisted, then the same refresh message is published.
                        stateAccessInfo.AttachMenu = ExpressionUtil.GetValue(InputVariables, LanguageKey.AttachMenuContent, Id)?.ToString();
                        actionHelper.UpdateStateAccessInfo(actionId, stateAccessInfo);
                        ViewModelBase.EventAggregator.Publish(new Dictionary<string, object>
                        {
                            {"RefreshAction",actionId },
                        }, EventAggregatorToken.MainWindowViewModelToken);
                    }
                    break;
                // SaveGlobalState writes to the shared store under StateKey through
                // InsertOrReplace.
                case LanguageKey.SaveGlobalState:
                    {
                        stateKey = ExpressionUtil.GetValue(InputVariables, LanguageKey.StateKey, Id)?.ToString();
                        resultValue = ExpressionUtil.GetValue(InputVariables, LanguageKey.StateValue, Id)?.ToString();
                        // An empty key skips the write, but resultValue still holds the evaluated
                        // StateValue, so the outputs report that value even though nothing was
                        // stored.
                        if (!string.IsNullOrEmpty(stateKey))
                        {
                            globalStateHelper.InsertOrReplace(new GlobalStateInfo
                            {
                                Key = stateKey,
                                Value = resultValue,
                            });
                        }
                    }
                    break;
            }


            // Every output is derived from resultValue alone, and IsEmpty and IsSuccess are always
            // opposites. For example, a resultValue of "" gives IsEmpty true, IsSuccess false and
            // StateValue "".
            foreach (var item in OutputVariables)
            {
                switch (item.Type)
                {
                    case LanguageKey.IsEmpty:
                        {
                            item.Value = string.IsNullOrEmpty(resultValue);
                        }
                        break;
                    case LanguageKey.IsSuccess:
                        {
                            item.Value = !string.IsNullOrEmpty(resultValue);
                        }
                        break;
                    case LanguageKey.StateValue:
                        {
                            item.Value = resultValue;
                        }
                        break;
                }
            }
        }
    }
}
