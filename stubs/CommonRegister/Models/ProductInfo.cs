// Stand-in for the maker's sign-in and licence library (CommonRegister): its data types.
namespace CommonRegister.Models
{
    public class ProductInfo
    {
        public string Brand { get; set; }

        public string ProductName { get; set; }

        public string ProductID { get; set; }

        public string Product { get; set; }
    }
}

namespace CommonRegister.Models.HttpJsons
{
    /// <summary>
    /// One permission record of the signed-in account.
    /// </summary>
    public class PDNobPermissionsDataJson
    {
        public string email { get; set; }

        /// <summary>
        /// Expiry in UTC seconds.
        /// </summary>
        public long expire_time { get; set; }

        public bool hasValidOrder { get; set; }
    }
}
