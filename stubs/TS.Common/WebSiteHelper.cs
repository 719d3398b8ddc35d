// Stand-in for the maker's TS.Common library: the members this project calls.
using System;
using System.Net.NetworkInformation;

namespace TS.Common.Helper
{
    public static class WebSiteHelper
    {
        /// <summary>
        /// Whether host answers a ping within three seconds.
        /// </summary>
        public static bool NetworkPing(string host)
        {
            try
            {
                using (var ping = new Ping())
                {
                    return ping.Send(host, 3000).Status == IPStatus.Success;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
