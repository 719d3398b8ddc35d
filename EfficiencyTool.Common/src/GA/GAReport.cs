/*
 * Builds the custom-dimension query fragment attached to each analytics event and hands events to
 * the weblog wrapper, either asynchronously or synchronously. The constructor reads the OS caption
 * through WMI, the bitness and the installed UI culture once. The version is set later by
 * SetAppVersion, and the pay status comes from SetBuyStatus or is recomputed from
 * GlobalVariable.UserType on each GetDimension call. Both send methods take the process id and
 * user name, call the registration check, and then build the dimension string just before passing
 * everything on.
 */
using System;
using System.Linq;
using System.Management;
using EfficiencyTool.Common.Enums;
using EfficiencyTool.Common.Models.Variables;

namespace EfficiencyTool.Common.GA
{
    class GAReport : IGAReport
    {

        private string _dimension = "cd1={0}&cd2={1}&cd3={2}&cd4={3}&cd5={4}";
        private string _version = "";
        /// <summary>
        /// Pay codes are "1" for not logged in, "2" for logged in without a purchase and "3" for
        /// purchased, with "1" until something changes it.
        /// </summary>
        private string _isPay = "1";
        private string _channel = "pd";
        private string _sysLanuage = "";
        private string _sysOSVersion = "";

        public GAReport()
        {
            string ossz = GetOSVersion();

            _sysLanuage = System.Globalization.CultureInfo.InstalledUICulture.EnglishName;
            string bit = System.Environment.Is64BitOperatingSystem ? "x64" : "x86";
            // If WMI fails on a 32-bit system, this becomes "Unknown(x86)".
            _sysOSVersion = ossz + "(" + bit + ")";
        }

        public void AsynSend(string category, string action, string label = "")
        {
            var pid = TSCommon.__nca5b25da1ca0d18ff8ad9751.Instance().GetPID();
            var userName = GlobalVariable.UserName;
            DllWrapper.Weblog.__nabaa111dbbab812e2ffa3ab7.Instance().IsRegsitered();
            var dimension = GetDimension();
            // This send differs from SyncSend only in the wrapper method it calls.
            DllWrapper.Weblog.WeblogWrapper.Instance().GAReportAsyn(pid, category, action, label, dimension, userName);
        }

        public string GetDimension()
        {
            // The current user type overrides whatever SetBuyStatus stored, and each expired
            // variant maps to the same code as its active form. A user type that matches none of
            // the six cases leaves the last stored code in place.
            if (Equals(UserType.NotLogin, GlobalVariable.UserType) || Equals(UserType.NotLoginExpired, GlobalVariable.UserType))
            {
                _isPay = "1";
            }
            else if (Equals(UserType.LoggedNotBuy, GlobalVariable.UserType) || Equals(UserType.NotBuyExpired, GlobalVariable.UserType))
            {
                _isPay = "2";
            }
            else if (Equals(UserType.LoggedBuyed, GlobalVariable.UserType) || Equals(UserType.BuyedExpired, GlobalVariable.UserType))
            {
                _isPay = "3";
            }
            // The result starts with '&' so it can be appended to an existing query. For example,
            // version "1.2" with a LoggedBuyed user gives "&cd1=1.2&cd2=3&cd3=pd&cd4=…&cd5=…".
            return "&cd1=" + _version + "&cd2=" + _isPay + "&cd3=" + _channel + "&cd4=" + _sysLanuage + "&cd5=" + _sysOSVersion;
        }

        public void SyncSend(string category, string action, string label = "")
        {
            var pid = TSCommon.__nca5b25da1ca0d18ff8ad9751.Instance().GetPID();
            var userName = GlobalVariable.UserName;
            DllWrapper.Weblog.__nabaa111dbbab812e2ffa3ab7.Instance().IsRegsitered();
            var dimension = GetDimension();
            DllWrapper.Weblog.WeblogWrapper.Instance().GAReport(pid, category, action, label, dimension, userName);
        }

        public string GetOSVersion()
        {
            try
            {
                // Takes the Caption of the first Win32_OperatingSystem instance, or null when the
                // query returns none.
                var name = new ManagementObjectSearcher("SELECT Caption FROM Win32_OperatingSystem")
                    .Get().Cast<ManagementObject>().Select(x => x.GetPropertyValue("Caption")).FirstOrDefault();
                // Falls back to "Unknown" when WMI gives no caption, fails, or is missing (Mono).
                return name?.ToString() ?? "Unknown";
            }
            catch (Exception ex) when (ex is ManagementException || ex is NotImplementedException)
            {
                return "Unknown";
            }
        }

        public void SetAppVersion(string version)
        {
            _version = version;
        }

        public void SetBuyStatus(BuyStatus version)
        {
            // Any BuyStatus not listed leaves _isPay unchanged, and the next GetDimension may
            // overwrite it from the user type anyway.
            switch (version)
            {
                case BuyStatus.Login:
                    _isPay = "2";
                    break;
                case BuyStatus.LoginBuy:
                    _isPay = "3";
                    break;
                case BuyStatus.NoLogin:
                    _isPay = "1";
                    break;
                default:
                    break;
            }
        }
    }
}
