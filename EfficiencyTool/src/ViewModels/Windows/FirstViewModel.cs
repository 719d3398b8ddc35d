/*
 * Drives a paged first-run view whose Login and Finish buttons both close it. Page starts at 1 and
 * raises change notifications. The constructor runs CommonUtil.CheckVCLib in the background on
 * 64-bit systems. LoginCmd starts RegisterUser on the thread pool, which calls AsynSend and then
 * shows the register dialog on the UI thread.
 */
#nullable enable
using System;
using System.Threading.Tasks;
using CommonRegister.Helpers;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Control.Utils;
using Stylet;

namespace EfficiencyTool.ViewModels.Windows
{
    public class FirstViewModel : ViewModelBase
    {
        private int _page;

        public FirstViewModel()
        {
            _page = 1;
            // The constructor does not wait for this task, and on 32-bit systems the task does
            // nothing.
            Task.Run(() =>
            {
                if (Environment.Is64BitOperatingSystem)
                {
                    CommonUtil.CheckVCLib(false);
                }
            });
        }

        public int Page
        {
            get => _page;
            set => SetAndNotify(ref _page, value);
        }

        public void LoginCmd()
        {
            // Close runs without waiting for RegisterUser, which later marshals its dialog onto
            // the UI thread.
            Task.Run(RegisterUser);
            Close();
        }

        public void BackCmd()
        {
            Page--;
        }

        public void NextStepCmd()
        {
            Page++;
        }

        public void FinishedCmd()
        {
            Close();
        }

        private void RegisterUser()
        {
            try
            {
                AsynSend("Trial_Reminder", "User_Register", GlobalVariable.DaysRemaining.ToString());
                // OnUIThreadSync blocks this worker until the dialog code returns; IsShowRegister
                // is set to true before ShowRegister and back to false after it.
                Execute.OnUIThreadSync(() =>
                {
                    GlobalVariable.IsShowRegister = true;
                    RegisterWithoutWrapperHelper.ShowRegister();
                    GlobalVariable.IsShowRegister = false;
                });
            }
            catch (Exception ex)
            {
                // Failures are logged here, so no exception escapes the background task.
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }
    }
}
