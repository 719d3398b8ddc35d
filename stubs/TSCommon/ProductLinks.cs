// Stand-in for the maker's TSCommon library: the product links. A link opens in the browser when its
// address is known; the stand-in knows none until one is set in Links.
using System.Collections.Generic;
using System.Diagnostics;

namespace TSCommon
{
    public enum ProductLinkType
    {
        AiCourse,
        Buy,
        BuyEditionLink,
        Changelog,
        HomePage,
        app2007,
        version_update_description,
        buy_popup,
        registered_successful,
        feedback,
        support,
        website_faq_my_orders,
        website_account,
        website_terms_of_service,
        website_privacy_policy
    }

    public static class ProductLinks
    {
        public static Dictionary<ProductLinkType, string> Links { get; } = new Dictionary<ProductLinkType, string>();

        /// <summary>
        /// Opens the link's address, with param appended, in the browser; false when it is unknown.
        /// </summary>
        public static bool JumpLink(this __nca5b25da1ca0d18ff8ad9751 info, ProductLinkType type, string param = "")
        {
            if (!Links.TryGetValue(type, out var url) || string.IsNullOrEmpty(url))
            {
                return false;
            }
            Process.Start(new ProcessStartInfo(url + param) { UseShellExecute = true });
            return true;
        }
    }

    /// <summary>
    /// The product-information singleton under the other names the callers use.
    /// </summary>
    public class SharedInfo : __nca5b25da1ca0d18ff8ad9751
    {
        private static readonly SharedInfo _instance = new SharedInfo();

        public static new SharedInfo Instance() => _instance;
    }

    public class TSMonitor : __nca5b25da1ca0d18ff8ad9751
    {
        private static readonly TSMonitor _instance = new TSMonitor();

        public static new TSMonitor Instance() => _instance;
    }

    public class QuickerLinkModel : __nca5b25da1ca0d18ff8ad9751
    {
        private static readonly QuickerLinkModel _instance = new QuickerLinkModel();

        public static new QuickerLinkModel Instance() => _instance;
    }
}
