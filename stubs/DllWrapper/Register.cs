// Stand-in for the maker's register wrapper (DllWrapper.Register): the web-page answers the sign-in
// library gives on start.
namespace DllWrapper.Register
{
    public enum WebPage
    {
        WEB_PAGE_NONE,
        WEB_PAGE_OK,
        WEB_PAGE_UPDATE_FINISH
    }
}
