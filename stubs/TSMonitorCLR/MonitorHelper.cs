// Stand-in for the maker's usage monitor (TSMonitorCLR): starts no monitor program and sends nothing.
namespace TSMonitorCLR
{
    public static class MonitorHelper
    {
        public static bool StartMonitorExe(string trackingId, string appName, string version, string dimension) => false;
    }
}
