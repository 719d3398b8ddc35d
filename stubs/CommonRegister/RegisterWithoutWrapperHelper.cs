// Stand-in for the maker's sign-in and licence library (CommonRegister): no account server can be
// reached, so nobody is ever signed in, no permission is granted and no trial time is added.
using System;
using System.Collections.Generic;
using CommonRegister.Models.HttpJsons;
using DllWrapper.Register;

namespace CommonRegister.Helpers
{
    public enum EnumRegisterType
    {
        tool,
        software
    }

    public enum EnumLinkType
    {
        buy,
        ThanksRegister,
        Feedback,
        Support,
        CustomerCenter,
        OrderFAQ,
        AccountCenter,
        TermsService,
        PrivacyPolicy
    }

    /// <summary>
    /// The callbacks the sign-in library raises; the stand-in raises none of them.
    /// </summary>
    public static class CommonUrlAction
    {
        public static Func<string> CompressLog;

        public static Action LogonSuccessAction;

        public static Action LogonOutDoneAction;

        public static Func<bool> LogonOutFunc;

        public static Action<List<PDNobPermissionsDataJson>> GetPermissionsAction;

        public static Action<EnumLinkType> LinkJumpAction;

        public static Action<string, string, string> GACollectAction;
    }

    public static class RegisterWithoutWrapperHelper
    {
        /// <summary>
        /// Always false: the stand-in signs nobody in.
        /// </summary>
        public static bool IsRegisted => false;

        /// <summary>
        /// How many times a sign-in or registration was asked for; each was refused.
        /// </summary>
        public static int RefusedCount { get; private set; }

        public static WebPage CheckWebPageUrlOnStart() => WebPage.WEB_PAGE_NONE;

        /// <summary>
        /// No stored account can be signed in again.
        /// </summary>
        public static void AutoLogon()
        {
            RefusedCount++;
        }

        public static bool IsRegistered() => IsRegisted;

        /// <summary>
        /// The sign-in and registration window: the account server refuses, so nobody signs in;
        /// answers whether the user is now registered.
        /// </summary>
        public static bool ShowRegister()
        {
            RefusedCount++;
            return false;
        }

        /// <summary>
        /// The purchase page: nothing is sold; answers whether a purchase was made.
        /// </summary>
        public static bool ShowBuy() => false;

        /// <summary>
        /// Permissions are never granted, so GetPermissionsAction is not raised.
        /// </summary>
        public static void GetPermission()
        {
        }

        /// <summary>
        /// No trial time is granted.
        /// </summary>
        public static void AddTrialTime(int days)
        {
        }
    }

    public static class FeedBackHelper
    {
        /// <summary>
        /// Feedback goes to the maker's server, which cannot be reached: nothing is sent.
        /// </summary>
        public static void ShowFeedBackWin(System.Globalization.CultureInfo culture, string pid, string otherInfo, System.Windows.Window owner)
        {
        }
    }
}
