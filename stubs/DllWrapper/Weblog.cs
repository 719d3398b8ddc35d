// Stand-in for the maker's analytics wrapper (DllWrapper.Weblog): sends nothing.
namespace DllWrapper.Weblog
{
    public class WeblogWrapper
    {
        private static readonly WeblogWrapper _instance = new WeblogWrapper();

        public static WeblogWrapper Instance() => _instance;

        public void GAReport(string pid, string category, string action, string label, string dimension, string userName)
        {
        }

        public void GAReportAsyn(string pid, string category, string action, string label, string dimension, string userName)
        {
        }
    }

    public class __nabaa111dbbab812e2ffa3ab7
    {
        private static readonly __nabaa111dbbab812e2ffa3ab7 _instance = new __nabaa111dbbab812e2ffa3ab7();

        public static __nabaa111dbbab812e2ffa3ab7 Instance() => _instance;

        public bool IsRegsitered() => false;
    }
}
