/*
 * Sets up the shared registration library for the main window, handles its account callbacks, and
 * supplies ready-made action definitions. InitRegister starts a 24-hour timer, resets the trial
 * state, and passes brushes, images, language and product info to the library. It then attaches
 * this view model's handlers and starts automatic logon. The handlers share state with the rest of
 * the partial class: the timer field VPOAzqT3VQ, the trial fields jqwYpiEOmv and VBEYltv54S, and
 * the expiry value ny6Y5GMEx3, which GetPermissionsAction stores and GetTimeGap reads once
 * registered. Permission and logout callbacks lead into ChangeAccount or InitTerialTime, which
 * refresh the buy button, the tip and the user's actions; the remaining public methods build
 * action lists or pick a string by the current language value.
 */
using System;
using EfficiencyTool.Common.Extends;
using TSCommon;
using CommonRegister.Models.HttpJsons;
using EfficiencyTool.Common.Helpers;
using EfficiencyTool.Common.Models.Variables;
using EfficiencyTool.Common.Enums;
using System.Windows;
using EfficiencyTool.Common.Models.DataStructures;
using EfficiencyTool.Common.Models.Constants;
using EfficiencyTool.Common.Utils;
using System.Collections.Generic;
using ZetaLongPaths;
using System.Linq;
using Stylet;
using GongSolutions.Wpf.DragDrop;
using System.Windows.Controls;
using System.Globalization;
using System.Windows.Media;
using System.Collections.Concurrent;
using System.Windows.Threading;
using EfficiencyTool.ActionEditor;
using EfficiencyTool.Models.Windows;
using System.Threading;

namespace EfficiencyTool.ViewModels.Windows
{
    public partial class MainWindowViewModel : Common.Extends.ViewModelBase, IHandle<Dictionary<string, object>>, IDropTarget
    {
        #region 正常事件函数

        /// <summary>
        /// 初始化register
        /// </summary>
        public void InitRegister()
        {
            //此处的获取权限为每次器联网的校验
            try
            {
                // The timer is started first, so the daily permission refresh is scheduled even
                // when a later setup step throws into the catch below.
                InitAutoResyncTimer();

                // Sets the trial fields before any window or callback reads them; GetTimeGap takes
                // the unregistered branch unless the library already reports a registration.
                InitTerialTime(GetTimeGap());

                var needRefresh = CommonRegister.Helpers.RegisterWithoutWrapperHelper.CheckWebPageUrlOnStart();

                // Only these two results open a link; any other value returned by the start-up
                // check leaves the step without action.
                switch (needRefresh)
                {
                    //如果需要刷新则调用刷新接口
                    case DllWrapper.Register.WebPage.WEB_PAGE_OK:
                        __nca5b25da1ca0d18ff8ad9751.Instance().JumpLink(ProductLinkType.app2007);
                        break;

                    case DllWrapper.Register.WebPage.WEB_PAGE_UPDATE_FINISH:
                        __nca5b25da1ca0d18ff8ad9751.Instance().JumpLink(ProductLinkType.version_update_description);
                        break;
                }


                // The same green (139, 208, 107) is passed for the check box, focus border and
                // link brushes, so changing the accent means editing all of these calls.
                CommonRegister.Helpers.ResourceDictionaryHelper.SetCheckBoxAndAddImageColor(new SolidColorBrush(Color.FromRgb(139, 208, 107)));
                //公共库的注册资源
                CommonRegister.Helpers.CommonUrlAction.CompressLog += () => { return LogUtil.GetZipLogName(); };

                CommonRegister.Helpers.ResourceDictionaryHelper.InitLogger(new Loger(), true);
                //公共库的注册资源
                CommonRegister.Helpers.ResourceDictionaryHelper.InitRegisterType(CommonRegister.Helpers.EnumRegisterType.tool);
                CommonRegister.Helpers.ResourceDictionaryHelper.SetFontSize(14);
                CommonRegister.Helpers.ResourceDictionaryHelper.SetFocusBorderBrush(new SolidColorBrush(Color.FromRgb(139, 208, 107)));
                CommonRegister.Helpers.ResourceDictionaryHelper.SetLinkBrush(new SolidColorBrush(Color.FromRgb(139, 208, 107)));
                CommonRegister.Helpers.ResourceDictionaryHelper.SetTextBrush(new SolidColorBrush(Color.FromRgb(23, 43, 13)));
                CommonRegister.Helpers.ResourceDictionaryHelper.SetBuyButtonBrush(new SolidColorBrush(Color.FromRgb(253, 146, 68)));
                CommonRegister.Helpers.ResourceDictionaryHelper.SetErrorBrush(new SolidColorBrush(Color.FromRgb(249, 83, 83)));
                // The culture is built from the stored language value; an unknown culture name
                // makes the CultureInfo constructor throw, which lands in the catch and skips
                // every later step, including the handler wiring and auto logon.
                CommonRegister.Helpers.ResourceDictionaryHelper.InitLanguageResource(new CultureInfo(LanguageUtil.GetValue(LanguageKey.language)));
                CommonRegister.Helpers.ResourceDictionaryHelper.SetWindowCorner(new CornerRadius(4));
                // ProductID comes from the same singleton that opens product links, so the library
                // reports the running product's ID.
                CommonRegister.Helpers.ResourceDictionaryHelper.InitProductInfo(new CommonRegister.Models.ProductInfo
                {
                    Brand = "Peldabex",
                    ProductName = "PDNob Shortcuts",
                    ProductID = __nca5b25da1ca0d18ff8ad9751.Instance().GetPID(),
                    Product = "PDNob Shortcuts"
                });

                // Pack URIs into this assembly's resources; the image files must stay at these
                // paths or the library shows no icon.
                CommonRegister.Helpers.ResourceDictionaryHelper.SetIconPath("/EfficiencyTool;component/Resources/Images/register_logo.png");
                //注册登录失败图片
                CommonRegister.Helpers.ResourceDictionaryHelper.SetFailedImagePath("/EfficiencyTool;component/Resources/Icon/wrong.png");
                //注册登录失败的警告图片
                CommonRegister.Helpers.ResourceDictionaryHelper.SetSmallErrorImagePath("/EfficiencyTool;component/Resources/Icon/warn.png");
                //注册登录成功图片
                CommonRegister.Helpers.ResourceDictionaryHelper.SetSuccessImagePath("/EfficiencyTool;component/Resources/Icon/right.png");

                // Detaching before attaching keeps each handler subscribed once even if
                // InitRegister runs again; removing a handler that was never added does nothing.
                CommonRegister.Helpers.CommonUrlAction.LogonSuccessAction -= GetAccountSuccessAction;
                CommonRegister.Helpers.CommonUrlAction.LogonOutDoneAction -= LogonOutDoneAction;
                CommonRegister.Helpers.CommonUrlAction.LogonOutFunc -= LogonOutFunc;
                CommonRegister.Helpers.CommonUrlAction.GetPermissionsAction -= GetPermissionsAction;
                CommonRegister.Helpers.CommonUrlAction.LinkJumpAction -= LinkJumpAction;

                CommonRegister.Helpers.CommonUrlAction.LogonSuccessAction += GetAccountSuccessAction;
                CommonRegister.Helpers.CommonUrlAction.LogonOutDoneAction += LogonOutDoneAction;
                CommonRegister.Helpers.CommonUrlAction.LogonOutFunc += LogonOutFunc;
                CommonRegister.Helpers.CommonUrlAction.GetPermissionsAction += GetPermissionsAction;
                CommonRegister.Helpers.CommonUrlAction.LinkJumpAction += LinkJumpAction;
                //GA埋点
                CommonRegister.Helpers.CommonUrlAction.GACollectAction = GACollectAction;
                //自动登录
                CommonRegister.Helpers.RegisterWithoutWrapperHelper.AutoLogon();
            }
            catch (Exception ex)
            {
                // Errors are only logged, not rethrown; whatever steps follow the failing one are
                // left undone.
                LogUtil.Logger.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// 初始化定时器
        /// </summary>
        private void InitAutoResyncTimer()
        {
            // Stops and disposes any earlier timer so repeated initialisation never leaves two
            // timers raising Elapsed.
            if (VPOAzqT3VQ != null)
            {
                VPOAzqT3VQ.Stop();
                VPOAzqT3VQ.Dispose();
                VPOAzqT3VQ = null;
            }

            //24小时重新获取用户权限
            VPOAzqT3VQ = new System.Timers.Timer(86400000);
            // System.Timers.Timer raises Elapsed on a thread-pool thread when no
            // SynchronizingObject is set, so this body runs off the UI thread.
            VPOAzqT3VQ.Elapsed += delegate
            {
                // Registered users refresh permissions from the server; the result comes back
                // through GetPermissionsAction. Unregistered users only have their local trial
                // state recomputed.
                if (CommonRegister.Helpers.RegisterWithoutWrapperHelper.IsRegisted)
                {
                    CommonRegister.Helpers.RegisterWithoutWrapperHelper.GetPermission();
                }
                else
                {
                    var timeGap = GetTimeGap();

                    InitTerialTime(timeGap);
                }
            };
            VPOAzqT3VQ.Enabled = true;
            VPOAzqT3VQ.Start();
            // AutoReset true makes the timer fire every 24 hours instead of once; it is set after
            // Start, and the shown code changes nothing in between.
            VPOAzqT3VQ.AutoReset = true;
        }

        /// <summary>
        /// 销毁定时器
        /// </summary>
        private void DisposeRefreshTimer()
        {
            // Same teardown as the start of InitAutoResyncTimer; the null check makes repeated
            // calls harmless.
            if (VPOAzqT3VQ != null)
            {
                VPOAzqT3VQ.Stop();
                VPOAzqT3VQ.Dispose();
                VPOAzqT3VQ = null;
            }
        }

        /// <summary>
        /// 初始化试用时间状态
        /// </summary>
        private void InitTerialTime(long timeGap)
        {
            // Setting jqwYpiEOmv to true re-arms the one-time reminder in NeedShowExpireMessging,
            // so each recalculation can show the reminder once more.
            jqwYpiEOmv = true;
            VBEYltv54S = RegisterLimitStatus.EightDaysLeft;
        }

        #region 注册回调方法
        /// <summary>
        /// 登录成功后补充试用天数并获取权限
        /// </summary>
        private void GetAccountSuccessAction()
        {
            long limitInfo = LimitUtil.GetLimitedInfo();
            long nowTimeGap = TimeStampUtil.ToTimestamp(DateTime.Now, TimestampEnum.Second);
            // Seconds left are divided by 86400 and rounded up: 100000 s gives 1.16, which becomes
            // 2 days; a past limit gives zero or a negative value.
            int days = Convert.ToInt32(Math.Ceiling(Convert.ToDecimal(limitInfo - nowTimeGap) / 86400));
            // Clamps the days to 0..15, so an expired local limit adds nothing and a limit 20 days
            // away adds only 15.
            if (days <= 0)
            {
                days = 0;
            }
            else if (days > 15)
            {
                days = 15;
            }
            CommonRegister.Helpers.RegisterWithoutWrapperHelper.AddTrialTime(days);
            // Permission data arrives later through GetPermissionsAction, which then updates the
            // account state.
            CommonRegister.Helpers.RegisterWithoutWrapperHelper.GetPermission();
        }

        /// <summary>
        /// 决定是否退出登录的方法
        /// true=退出；false=不退出
        /// </summary>
        /// <returns></returns>
        private bool LogonOutFunc()
        {
            // Asks for confirmation only when the user has created basic actions; with none,
            // logout goes ahead without a dialog.
            if (Main.CreateBasicActions.Count > 0)
            {
                var res = ShowMessageBox(LanguageKey.LogoutAccountConfirm, null, MessageBoxButton.YesNo);
                if (res != MessageBoxResult.Yes)
                {
                    // Any answer other than Yes cancels the logout and keeps the created actions.
                    return false;
                }
                // Clears the created actions before returning true so they do not carry over to
                // the next account.
                ClearCreateBasicActions();
            }
            return true;
        }
        /// <summary>
        /// 退出登录结束
        /// </summary>
        private void LogonOutDoneAction()
        {
            GlobalVariable.HasValidOrder = false;
            // An empty user name clears the admin flag in ChangeAccount and stores no account for
            // the data reload.
            ChangeAccount("");
            // Set after ChangeAccount, so the buy-button and tip choices inside it still see the
            // user type from before logout.
            GlobalVariable.UserType = UserType.free;
        }

        /// <summary>
        /// 当有用户权限回调时的通知方法，获取用户权限为异步获取，若获取失败则该回调方法不会调用
        /// </summary>
        /// <param name="permissionsData">用户权限</param>
        private void GetPermissionsAction(List<PDNobPermissionsDataJson> permissionsData)
        {
            // An empty list leaves all state unchanged; otherwise only the first entry is read.
            if (permissionsData.Count <= 0) return;
            // Stored for GetTimeGap, which uses it as the limit once the user is registered.
            ny6Y5GMEx3 = permissionsData[0].expire_time;

            LogUtil.Logger.Info("获取到的权限信息" + JsonUtil.ObjectToJson(permissionsData));

            GlobalVariable.HasValidOrder = permissionsData[0].hasValidOrder;
            //如果当前传入的用户与器当前用户不是同一个用户， 则视为换号登录
            if (GlobalVariable.UserName != permissionsData[0].email)
            {
                // A different email counts as a change of account and reloads all per-user data.
                // The same email only recomputes the trial state and the buy button.
                ChangeAccount(permissionsData[0].email);
            }
            else
            {
                var _timeGap = GetTimeGap();
                InitTerialTime(_timeGap);
                // The buy button stays visible for every user type except lifetime.
                Main.IsShowBuy = !GlobalVariable.UserType.Equals(UserType.lifetime);
            }
        }

        /// <summary>
        /// 跳转链接的通知方法
        /// </summary>
        /// <param name="type">所需跳转的链接类型</param>
        private void LinkJumpAction(CommonRegister.Helpers.EnumLinkType type)
        {
            // Both CustomerCenter and the default case open the feedback link, so a link type this
            // switch does not know never stays silent.
            switch (type)
            {
                case CommonRegister.Helpers.EnumLinkType.buy:
                    __nca5b25da1ca0d18ff8ad9751.Instance().JumpLink(ProductLinkType.buy_popup);
                    break;
                case CommonRegister.Helpers.EnumLinkType.ThanksRegister:
                    __nca5b25da1ca0d18ff8ad9751.Instance().JumpLink(ProductLinkType.registered_successful);
                    break;
                case CommonRegister.Helpers.EnumLinkType.Feedback:
                    __nca5b25da1ca0d18ff8ad9751.Instance().JumpLink(ProductLinkType.feedback);
                    break;
                case CommonRegister.Helpers.EnumLinkType.Support:
                    __nca5b25da1ca0d18ff8ad9751.Instance().JumpLink(ProductLinkType.support);
                    break;
                case CommonRegister.Helpers.EnumLinkType.CustomerCenter:
                    __nca5b25da1ca0d18ff8ad9751.Instance().JumpLink(ProductLinkType.feedback);
                    break;
                case CommonRegister.Helpers.EnumLinkType.OrderFAQ:
                    __nca5b25da1ca0d18ff8ad9751.Instance().JumpLink(ProductLinkType.website_faq_my_orders);
                    break;
                case CommonRegister.Helpers.EnumLinkType.AccountCenter:
                    __nca5b25da1ca0d18ff8ad9751.Instance().JumpLink(ProductLinkType.website_account);
                    break;
                case CommonRegister.Helpers.EnumLinkType.TermsService:
                    __nca5b25da1ca0d18ff8ad9751.Instance().JumpLink(ProductLinkType.website_terms_of_service);
                    break;
                case CommonRegister.Helpers.EnumLinkType.PrivacyPolicy:
                    __nca5b25da1ca0d18ff8ad9751.Instance().JumpLink(ProductLinkType.website_privacy_policy);
                    break;
                default:
                    __nca5b25da1ca0d18ff8ad9751.Instance().JumpLink(ProductLinkType.feedback);
                    break;
            }
        }

        /// <summary>
        /// Returns false only for the expired status, which also shows or focuses the reminder.
        /// EightDaysLeft and lifetime users return true at once with no window. Any other status
        /// shows the reminder once per re-arm of jqwYpiEOmv and returns true.
        /// </summary>
        private bool NeedShowExpireMessging()
        {
            var isRegistered = CommonRegister.Helpers.RegisterWithoutWrapperHelper.IsRegisted;
            bool flag = true;
            if (RegisterLimitStatus.isExpire == VBEYltv54S)
            {
                // Re-arms the one-time flag, so the reminder keeps opening on every call while the
                // status stays expired.
                jqwYpiEOmv = true;
                flag = false;
            }
            else if (RegisterLimitStatus.EightDaysLeft == VBEYltv54S)
            {
                return true;
            }
            else if (UserType.lifetime.Equals(GlobalVariable.UserType))
            {
                return true;
            }
            else
            {
                flag = true;
                if (!jqwYpiEOmv)
                {
                    // The reminder was already shown since the last InitTerialTime, so it returns
                    // true without opening a window.
                    return flag;
                }
                jqwYpiEOmv = false;
            }
            // Reuses an open reminder by bringing it to the front instead of creating a second
            // window.
            if (ExpirationReminder == null)
            {
                ExpirationReminder = new ExpirationReminderViewModel(isRegistered, VBEYltv54S);
                ShowWindow(ExpirationReminder);
            }
            else
            {
                ExpirationReminder.SetForegroundWindow();
            }
            return flag;
        }

        /// <summary>
        /// Returns the limit minus a reference time in seconds. Unregistered users compare the
        /// local limit with the current UTC second; registered users compare the stored expiry with
        /// the start of today, so the gap does not change during the day.
        /// </summary>
        private long GetTimeGap()
        {
            long limitInfo = 0;
            long todayTimeGap = 0;
            if (!CommonRegister.Helpers.RegisterWithoutWrapperHelper.IsRegisted)
            {
                limitInfo = LimitUtil.GetLimitedInfo();
                todayTimeGap = TimeStampUtil.ToTimestamp(DateTime.Now, TimestampEnum.UtcSecond);
            }
            else
            {
                limitInfo = (long)ny6Y5GMEx3;
                todayTimeGap = TimeStampUtil.ToTimestamp(DateTime.Today, TimestampEnum.UtcSecond);
            }

            // A negative result means the limit has passed; for example, a limit 3600 s before the
            // reference time gives -3600.
            return limitInfo - todayTimeGap;
        }

        /// <summary>
        /// 当前权限状态是否可用
        /// </summary>
        public bool GetAvailableInfo()
        {
            // Returns false only for the EightDaysLeft status and true for every other status.
            if (RegisterLimitStatus.EightDaysLeft == VBEYltv54S)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 根据不同的帐号，检索不同的数据
        /// </summary>
        private void ChangeAccount(string accUsername)
        {
            // The steps run in this order: trial state and buy button first, then the stored user
            // name, so the action reload below reads the new account.
            this.HideMenu();
            InitTerialTime(GetTimeGap());
            Main.IsShowBuy = !GlobalVariable.UserType.Equals(UserType.lifetime);
            new ConfigSqliteHelper().SetUserName(accUsername);

            GetCurrentUserActions();
            // Passing true reloads the per-process actions for the account that was just stored.
            GetActionsByProcessName(true);
            Dictionary<string, object> dic = new Dictionary<string, object>();
            // The key is the only content of the message; the login view model reacts to it by
            // rebuilding its input queue.
            dic.Add("WindowsInputAgainInitialization", null);
            //通知登录页进行刷新输入队列
            EventAggregator.Publish(dic, EventAggregatorToken.LoginViewModelToken);
            //是否为试用用户提示
            Main.UserTip = (UserType.free.Equals(GlobalVariable.UserType)) ? LanguageUtil.GetValue(LanguageKey.freeUserTip) : LanguageUtil.GetValue(LanguageKey.VIPUserTip);

            //判断是否为管理员
            Common.Extends.ViewModelBase.IsAdmin = GlobalConstant.Admins.Contains(accUsername);
        }
        #endregion

        #endregion
        #region 生成的代码调用函数
        /// <summary>
        /// Returns a JSON list holding a single OCR action whose only input is named path.
        /// </summary>
        public string GetOCR()
        {
            List<ActionList> actions = new List<ActionList>();
            actions.Add(new Common.Models.DataStructures.ActionList
            {
                ActionType = ActionType.OCR,
                InputVariables = new List<Common.Models.DataStructures.VariableInfo> {
                    new Common.Models.DataStructures.VariableInfo {
                        Type = LanguageKey.ScreenshotOrImagePathOnly,
                        ValueType = VariableValueType.INT,
                        Name = "path",
                    }},
            });
            // Serialises the whole list, so callers receive an array even though it holds one
            // action.
            return JsonUtil.ObjectToJson(actions);
        }
        /// <summary>
        /// Builds one run-command action; the command runs hidden (cmd /c) unless isShowWindow is
        /// true (a console that stays open), and does not wait for the result or raise rights.
        /// </summary>
        public static ActionList GetRunScript(string cmd, bool isShowWindow = false)
        {
            var result = new ActionList()
            {
                ActionType = ActionType.RunScript,
                VariableType = LanguageKey.RunCommandBrief,
                InputVariables =
                {
                    new VariableInfo()
                    {
                        // The command text goes in unchanged as the value of the Code input.
                        Type = LanguageKey.Code,
                        ValueType = VariableValueType.INT,
                        Value = cmd
                    },
                    new VariableInfo()
                    {
                        Type = LanguageKey.ScriptType,
                        ValueType = VariableValueType.INT,
                        Value = isShowWindow ?  LanguageKey.PsAndCmd.ToString(): LanguageKey.HideCmd.ToString()
                    },
                    new VariableInfo()
                    {
                        Type = LanguageKey.Encoding,
                        ValueType = VariableValueType.INT,
                        Value = LanguageKey.UTF8.ToString()
                    },
                    new VariableInfo()
                    {
                        Type = LanguageKey.Override,
                        ValueType = VariableValueType.INT,
                        Value = LanguageKey.No.ToString()
                    },
                    new VariableInfo()
                    {
                        Type = LanguageKey.UseShellExecute,
                        ValueType = VariableValueType.INT,
                        Value = LanguageKey.No.ToString()
                    },
                    new VariableInfo()
                    {
                        Type = LanguageKey.ParameterOfCommandA,
                        ValueType = VariableValueType.INT
                    },
                    new VariableInfo()
                    {
                        Type =  LanguageKey.IsWaitAppCrash,
                        ValueType = VariableValueType.BOOLEAN,
                        Value = false
                    },
                    new VariableInfo()
                    {
                        Type = LanguageKey.IsRunAsAdmin,
                        ValueType = VariableValueType.BOOLEAN,
                        Value = false
                    },
                },
                OutputVariables =
                {
                    new VariableInfo()
                    {
                        // The only output slot, with no value set here; it holds what the command
                        // prints once the action runs.
                        Type = LanguageKey.ExcuteOutput,
                        ValueType = VariableValueType.INT
                    }
                }
            };
            // Each call returns a new ActionList, so callers can change the result without
            // affecting other callers.
            return result;
        }

        public string GetCancelShutdownJson()
        {
            // Chooses a string by exact match on the stored language value; only zh-CN and zh-TW
            // have their own entries, and every other value uses the default.
            switch (LanguageUtil.GetValue(LanguageKey.language))
            {
                case "zh-CN":
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.tRdWrb8MUm();
                case "zh-TW":
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.wstW3gXWiW();
                default:
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.awgWUvSHFV();
            }
        }

        public string GetCancelShutdownVariables()
        {
            // Uses the same language selection as GetCancelShutdownJson, so both methods give
            // matching variants for one language.
            switch (LanguageUtil.GetValue(LanguageKey.language))
            {
                case "zh-CN":
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.B9qWu53Enw();
                case "zh-TW":
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.k97WxrhfIp();
                default:
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.xIiW7nqB7X();
            }
        }

        public string GetQRCodeJson()
        {
            // Same three-way language choice as above; a language value outside the two Chinese
            // codes falls to the default.
            switch (LanguageUtil.GetValue(LanguageKey.language))
            {
                case "zh-CN":
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.zZIW6bw29j();
                case "zh-TW":
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.k6kWRLMFlG();
                default:
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.rA6W2ImQQd();
            }
        }

        public string GetQRCodeVariables()
        {
            // Picks the variant that matches GetQRCodeJson for the same language value.
            switch (LanguageUtil.GetValue(LanguageKey.language))
            {
                case "zh-CN":
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.I7KWG2nqnc();
                case "zh-TW":
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.ehFWz5Yl7o();
                default:
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.u5WWjHEL7U();
            }
        }

        public string GetShutdownJson()
        {
            // Same language selection; the default branch also covers an empty language value.
            switch (LanguageUtil.GetValue(LanguageKey.language))
            {
                case "zh-CN":
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.bxLtirwrXy();
                case "zh-TW":
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.qdFtmQouag();
                default:
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.MXKtWu4TLn();
            }
        }

        public string GetShutdownVariables()
        {
            // Returns the variant that matches GetShutdownJson for the current language value.
            switch (LanguageUtil.GetValue(LanguageKey.language))
            {
                case "zh-CN":
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.H8vtEopVEx();
                case "zh-TW":
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.HystQMvioI();
                default:
                    return tasEvrvywCbauFjB1T.AZ6FpUUpD8fkrxTKGE.FBrtNJfMZZ();
            }
        }
        #endregion

    }
}
