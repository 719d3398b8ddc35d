// Stand-in for the maker's tamper check (SecurityLaunchCLR): it has no signed file list to compare
// against, so it reports the files as unchanged.
namespace SecurityLaunchCLR
{
    public class SecurityLaunchCore
    {
        private static readonly SecurityLaunchCore _instance = new SecurityLaunchCore();

        public static SecurityLaunchCore Instance() => _instance;

        public bool CheckFilesBeModified() => false;
    }
}
