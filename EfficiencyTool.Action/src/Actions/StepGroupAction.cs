/*
 * Runs the steps of a group through the base step runner and turns any exception into an error
 * message. The IsAsync flag moves the run onto a thread-pool thread, but the caller still waits
 * for it to finish. Unless IsInvisible is "True", an error is thrown again as a new Exception with
 * the same message. Otherwise, and when the run succeeds, the outcome is written to the IsSuccess
 * and ErrorMessage outputs.
 */
using EfficiencyTool.Action.Bases;
using EfficiencyTool.Action.Models.Variables;
using EfficiencyTool.Action.Utils;
using EfficiencyTool.Action.ViewModels.Windows;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.DBs;
using EfficiencyTool.Common.Utils;
using HtmlAgilityPack;
using RestSharp;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace EfficiencyTool.Action.Actions
{
    /// <summary>
    /// 步骤组
    /// </summary>
    public class StepGroupAction : AtionStepBase
    {
        public override ActionType ActionType => ActionType.StepGroup;
        public override void Excute()
        {
            string errorMessage = null;
            // Both flags are true only when the variable's value turns into exactly "True"; a
            // missing variable counts as false.
            var isInvisible = "True".Equals(InputVariables.FirstOrDefault(x => object.Equals(LanguageKey.IsInvisible, x.Type))?.Value?.ToString());
            var isAsync = "True".Equals(InputVariables.FirstOrDefault(x => object.Equals(LanguageKey.IsAsync, x.Type))?.Value?.ToString());
            if (isAsync)
            {
                // The group runs on a worker thread and is waited for, so its error is known
                // before it is checked below.
                Task.Run(() =>
                {
                    errorMessage = ExcuteV2();
                }).Wait();
            }
            else
            {
                errorMessage = ExcuteV2();
            }

            // A visible error is thrown before the output loop, so IsSuccess and ErrorMessage are
            // set only when the run succeeded or IsInvisible is on.
            if (!isInvisible && !string.IsNullOrEmpty(errorMessage))
            {
                throw new Exception(errorMessage);
            }


            foreach (var item in OutputVariables)
            {
                switch (item.Type)
                {
                    case LanguageKey.IsSuccess:
                        {
                            item.Value = string.IsNullOrEmpty(errorMessage);
                        }
                        break;
                    case LanguageKey.ErrorMessage:
                        {
                            item.Value = errorMessage;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Wraps the base class's Excute so callers receive the exception message, or null on
        /// success, instead of an exception.
        /// </summary>
        private string ExcuteV2()
        {
            try
            {
                base.Excute();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return null;
        }

    }
}
