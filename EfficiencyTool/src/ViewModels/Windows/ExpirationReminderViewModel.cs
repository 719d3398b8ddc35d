/*
 * Drives a reminder window about trial or registration expiry. The constructor turns the limit
 * status into a remaining-day count and two localized tips. It then reports the current user type
 * through AsynSend. The register and buy commands report their own events before acting: register
 * hands off to a background task that shows the registration dialog on the UI thread, and buy
 * opens the purchase link. Closing the window publishes a message to the main window's view model
 * before the base close logic runs.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommonRegister.Helpers;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Extends;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Utils;
using EfficiencyTool.Common.WinApis;
using Stylet;
using TSCommon;

namespace EfficiencyTool.ViewModels.Windows
{
    public class ExpirationReminderViewModel : ViewModelBase
    {
        private bool _deadline;
        private bool _isLogin;
        private string _tip1;
        private string _tip2;
        private string _remainingTime;

        /// <summary>
        /// IsLogin is set before Init so the bound flag and the tip choice agree. Only the Unlogin,
        /// Unexpire and Expire user types send a countdown event; any other type sends nothing.
        /// </summary>
        public ExpirationReminderViewModel(bool isLogin, RegisterLimitStatus status)
        {
            IsLogin = isLogin;
            Init(isLogin, status);
            if (UserType.Unlogin == GlobalVariable.UserType)
            {
                AsynSend("Trial_Reminder", "Countdown_Not_Register", GlobalVariable.DaysRemaining.ToString());
            }
            else if (UserType.Unexpire == GlobalVariable.UserType)
            {
                AsynSend("Trial_Reminder", "Countdown_Register", GlobalVariable.DaysRemaining.ToString());
            }
            else if (UserType.Expire == GlobalVariable.UserType)
            {
                AsynSend("Trial_Reminder", "Countdown_Pay", GlobalVariable.DaysRemaining.ToString());
            }
        }

        /// <summary>
        /// Statuses One, Two and Three count as not expired and set RemainingTime to "1", "2" or
        /// "3". Any other status counts as expired and leaves RemainingTime unset.
        /// </summary>
        private void Init(bool isLogin, RegisterLimitStatus status)
        {
            bool isExpire;
            if (status == RegisterLimitStatus.One)
            {
                RemainingTime = "1";
                isExpire = false;
            }
            else if (RegisterLimitStatus.Two == status)
            {
                RemainingTime = "2";
                isExpire = false;
            }
            else if (RegisterLimitStatus.Three == status)
            {
                RemainingTime = "3";
                isExpire = false;
            }
            else
            {
                isExpire = true;
            }

            if (isLogin)
            {
                if (isExpire)
                {
                    Tip1 = LanguageUtil.GetValue(LanguageKey.Tip1);
                }
                else
                {
                    // Replace swaps every "3" in the localized text for the remaining count, so
                    // with status Two a text containing "3" shows "2" instead.
                    Tip1 = LanguageUtil.GetValue(LanguageKey.Tip2).Replace("3", RemainingTime);
                }
                // Tip2 depends only on the login state, not on expiry.
                Tip2 = LanguageUtil.GetValue("logionExpireTip");
            }
            else
            {
                if (isExpire)
                {
                    Tip1 = LanguageUtil.GetValue(LanguageKey.NologionExpireTip);
                }
                else
                {
                    Tip1 = LanguageUtil.GetValue(LanguageKey.Nologion3cycleeExpireTip).Replace("3", RemainingTime);
                }
                Tip2 = LanguageUtil.GetValue("Nologion3DayTip");
            }
        }
        /// <summary>
        /// Each property stores through SetAndNotify, so a bound view refreshes only when the value
        /// actually changes.
        /// </summary>
        public bool Deadline
        {
            get => _deadline;
            set => SetAndNotify(ref _deadline, value);
        }

        public bool IsLogin
        {
            get => _isLogin;
            set => SetAndNotify(ref _isLogin, value);
        }

        public string Tip1
        {
            get => _tip1;
            set => SetAndNotify(ref _tip1, value);
        }

        public string Tip2
        {
            get => _tip2;
            set => SetAndNotify(ref _tip2, value);
        }

        public string RemainingTime
        {
            get => _remainingTime;
            set => SetAndNotify(ref _remainingTime, value);
        }

        public void RegisterCmd()
        {
            // Registration runs on a worker task, so the window closes at once instead of waiting
            // for the dialog.
            Task.Run(RegisterUser);
            Close();
        }

        public void BuyCmd()
        {
            // Expire users have no buy event here, while VipExpire and RegisterExpire do. The
            // purchase link opens for every user type.
            if (UserType.Unlogin == GlobalVariable.UserType)
            {
                AsynSend("Trial_Reminder", "User_Not_Register_Buy", GlobalVariable.DaysRemaining.ToString());
            }
            else if(UserType.VipExpire == GlobalVariable.UserType)
            {
                AsynSend("Trial_Reminder", "VIP_Buy", GlobalVariable.DaysRemaining.ToString());
            }
            else if (UserType.Unexpire == GlobalVariable.UserType || UserType.RegisterExpire == GlobalVariable.UserType)
            {
                AsynSend("Trial_Reminder", "Normal_Buy", GlobalVariable.DaysRemaining.ToString());
            }

            TSMonitor.Instance().JumpLink(ProductLinkType.BuyEditionLink, string.Empty);
        }

        public override void ClosedCmd()
        {
            Dictionary<string, object?> message = new Dictionary<string, object?>();
            // The key with a null value is the whole message; the main window's view model
            // receives it through the shared token.
            message.Add("ExpirationReminderClosed", null);
            EventAggregator.Publish(message, EventAggregatorToken.MainWindowViewModelToken);
            base.ClosedCmd();
        }

        public void SetForegroundWindow()
        {
            // The window handle is read on the dispatcher thread. View must be a WPF Window, or
            // the cast throws.
            Execute.Dispatcher.Send(()=>
            {
                IntPtr intPtr = new System.Windows.Interop.WindowInteropHelper((System.Windows.Window)View).Handle;
                User32.SetForegroundWindow(intPtr);
            });
        }

        private void RegisterUser()
        {
            try
            {
                AsynSend("Trial_Reminder", "User_Register", GlobalVariable.DaysRemaining.ToString());
                // OnUIThreadSync blocks this worker until the dialog returns. IsShowRegister is
                // true only while ShowRegister runs.
                Execute.OnUIThreadSync(()=> 
                {
                    GlobalVariable.IsShowRegister = true;
                    RegisterWithoutWrapperHelper.ShowRegister();
                    GlobalVariable.IsShowRegister = false;
                });
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so they never propagate out of the task.
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }
    }
}
