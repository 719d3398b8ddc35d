namespace EfficiencyTool.Common.Enums
{
    /// <summary>
    /// The account state of the current user, as the account service reports it.
    /// </summary>
    public enum UserType
    {
        NotLogin,
        NotLoginExpired,
        LoggedNotBuy,
        NotBuyExpired,
        LoggedBuyed,
        BuyedExpired,
        Unlogin,
        Test,
        free,
        Standard,
        Worker,
        lifetime,
        Unexpire,
        Expire,
        RegisterExpire,
        VipExpire
    }
}
