/*
 * Builds the text for the expiration reminder window and handles its buttons. The constructor
 * fills both tip strings and the remaining-time line from localized resources. RegisterCmd and
 * BuyCmd open web pages through WindowActions.OpenUrl; the register page's URL is built from the
 * agent server and token in the current configuration. ClosedCmd and SetForegroundWindow act on
 * the bound View.
 */
using EfficiencyTool.Action.ActionLoginAndPermission;
using EfficiencyTool.Actions.ActionCommand.ActionWindow;
using EfficiencyTool.Common;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Global;
using EfficiencyTool.Common.Utils;
using System;
using System.Runtime.CompilerServices;

namespace EfficiencyTool.ViewModels.Windows
{
    public class ExpirationReminderViewModel : Common.Extends.ViewModelBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExpirationReminderViewModel(bool isLogin, RegisterLimitStatus status)
        {
            var trialDays = 7;
            var warningDays = 3;
            // The localized Tip1 text carries an &days placeholder that becomes a green span, so
            // the 7 shows as <span class='green'>7</span>; Tip2 does the same with &day and a red
            // 3.
            Tip1 = LanguageManager.GetValueByKey(LanguageKey.ExpirationReminderTip1).Replace("&days", $"<span class='green'>{trialDays}</span>");
            Tip2 = LanguageManager.GetValueByKey(LanguageKey.ExpirationReminderTip2).Replace("&day", $"<span class='red'>{warningDays}</span>");
            IsLogin = isLogin;
            InitRemainingTime(isLogin, status);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitRemainingTime(bool isLogin, RegisterLimitStatus status)
        {
            // Logged-in users get the account label and others get the trial label; the expiry
            // date is appended directly after it with no separator.
            var availableDaysText = (isLogin ? LanguageManager.GetValueByKey(LanguageKey.AccountNumberAvailableDays) : LanguageManager.GetValueByKey(LanguageKey.TrialAvailableDays));

            // When status is null, the ?. yields null and the interpolation adds nothing, which
            // leaves only the label.
            RemainingTime = $"{availableDaysText}{status?.ExpireDate}";
        }

        public bool Deadline { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; } = true;

        public bool IsLogin { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string Tip1 { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string Tip2 { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

        public string RemainingTime { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
        /// <summary>
        /// 注册
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RegisterCmd()
        {
            // Registration goes through the management web page built in OpenManagementPage.
            OpenManagementPage();
        }
        /// <summary>
        /// 购买
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void BuyCmd()
        {
            WindowActions.OpenUrl.Do("https://www.store.example");
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ClosedCmd()
        {
            View.Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        #region 窗口激活

        public void SetForegroundWindow() =>
            ActiveWindow();

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ActiveWindow()
        {
            Common.Utils.WindowsUtils.SetForegroundWindow(View);
        }

        #endregion 窗口激活

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenManagementPage()
        {
            // The vt value is the span from the Unix epoch to today's UTC midnight plus 300
            // seconds before StringUtils converts it. For example, one day after the epoch gives
            // 86,400 + 300 = 86,700 seconds. The configured token follows with a trailing slash.
            var managementUrl = $"{ConfigurationManager.Current.AgentServer}/management/index.html?vt={StringUtils.ConvertToToTimestamp((DateTime.UtcNow.Date - new DateTime(1970, 1, 1)).Add(TimeSpan.FromSeconds(300)))}&token={ConfigurationManager.Current.Token}/";
            WindowActions.OpenUrl.Do(managementUrl);
        }
    }
}
