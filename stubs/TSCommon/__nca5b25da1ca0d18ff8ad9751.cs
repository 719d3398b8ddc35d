// Stand-in for the maker's TSCommon library: the product-information singleton, under the name the
// callers use. It knows no product id.
namespace TSCommon
{
    public class __nca5b25da1ca0d18ff8ad9751
    {
        private static readonly __nca5b25da1ca0d18ff8ad9751 _instance = new __nca5b25da1ca0d18ff8ad9751();

        public static __nca5b25da1ca0d18ff8ad9751 Instance() => _instance;

        public string GetPID() => string.Empty;
    }
}
