using System;
using System.Threading;
using EfficiencyTool.Action.Converters;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Models.Windows;

namespace EfficiencyTool.ViewModels.Windows
{
    public partial class MainWindowViewModel
    {
        private static readonly object UserActionsLock = new object();

        private System.Timers.Timer VPOAzqT3VQ;

        private bool jqwYpiEOmv;

        private RegisterLimitStatus VBEYltv54S;

        private long ny6Y5GMEx3;

        private static object LockObject => LazyInitializer.EnsureInitialized(ref _lockObject);

        /// <summary>
        /// Runs the stored action of the slot once the trial or licence allows it (else the expiry
        /// reminder shows); a failure to build the action and a failure while it runs are each
        /// reported with their own message, and a Return step ends the run quietly.
        /// </summary>
        private void ExcuteActionImpl(MainActionInfo item, string cmd = null)
        {
            if (!NeedShowExpireMessging())
            {
                return;
            }

            EfficiencyTool.Action.Actions.MainProgramAction action;
            try
            {
                action = ActionInfoToIAction.GetMainProgramAction(item.Id, cmd);
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
                CreateMainProgramActionError();
                return;
            }

            try
            {
                action.Excute();
            }
            catch (EfficiencyTool.Action.Actions.ReturnAction.ReturnException)
            {
                // A Return step ends the run: it is no failure.
            }
            catch (Exception ex)
            {
                LogUtil.Logger.Error(ex.Message, ex);
                CreateActionError();
            }
        }

        /// <summary>
        /// Deletes the default set (the "default1" pages) of the current user.
        /// </summary>
        private void DeleteDefaultActions(ActionInfoSqliteHelper helper)
        {
            helper.DeleteActions(helper.GetActionsByProcessName("default1"));
        }

        /// <summary>
        /// The built-in "default2" pages: 36 blank slots, 12 to a page.
        /// </summary>
        private void InitBuiltInData(string processName, ActionInfoSqliteHelper helper, int page, int index)
        {
            for (int i = 0; i < 36; i++)
            {
                helper.Insert(new Common.Models.DBs.ActionInfo
                {
                    Id = Guid.NewGuid().ToString(),
                    ProcessName = processName,
                    Page = page,
                    Index = index
                }, false);
                index++;
                if (Equals(12, index))
                {
                    index = 0;
                    page++;
                }
            }
        }

        /// <summary>
        /// Reports an event the sign-in library collects.
        /// </summary>
        private void GACollectAction(string category, string action, string label)
        {
            AsynSend(category, action, label);
        }
    }
}
