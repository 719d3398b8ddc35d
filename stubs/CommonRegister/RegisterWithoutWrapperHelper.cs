// Stand-in for the maker's account and licence service (CommonRegister): it signs no one in and
// sells nothing, so every check answers "not registered".
namespace CommonRegister.Helpers
{
    public static class RegisterWithoutWrapperHelper
    {
        public static bool IsRegistered()
        {
            return false;
        }

        /// <summary>
        /// The sign-in dialog of the service; answers whether the user is now registered.
        /// </summary>
        public static bool ShowRegister()
        {
            return false;
        }

        /// <summary>
        /// The purchase page of the service; answers whether a purchase was made.
        /// </summary>
        public static bool ShowBuy()
        {
            return false;
        }
    }
}
