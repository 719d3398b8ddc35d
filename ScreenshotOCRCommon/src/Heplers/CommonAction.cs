using System;
using CommonRegister.Helpers;
using EfficiencyTool.Common.GA;
using ScreenshotOCRCommon.ViewModels;

namespace ScreenshotOCRCommon.Heplers
{
    /// <summary>
    /// The account buttons and the usage analytics of the OCR window.
    /// </summary>
    public static class CommonAction
    {
        /// <summary>
        /// Opens the account service's sign-in; the login button goes once the user is registered.
        /// </summary>
        public static void ClickLogonbtn()
        {
            OnGACollect("Main", "Login", "");
            if (RegisterWithoutWrapperHelper.ShowRegister())
            {
                MainWindowVM.Instance.SetloginShow();
            }
        }

        /// <summary>
        /// Opens the account service's purchase page; the buy button goes once a purchase is made.
        /// </summary>
        public static void ClickRegisterbtn()
        {
            OnGACollect("Main", "Buy", "");
            if (RegisterWithoutWrapperHelper.ShowBuy())
            {
                MainWindowVM.Instance.IsBuy = false;
            }
        }

        /// <summary>
        /// Reports a use; a report that cannot be made is logged and never stops the work.
        /// </summary>
        public static void OnGACollect(string category, string action, string label)
        {
            try
            {
                GAHelper.AsynSend(category, action, label);
            }
            catch (Exception e)
            {
                OCRLogHelper.WriteErrorLog("OnGACollect ======> " + e.Message);
            }
        }
    }
}
