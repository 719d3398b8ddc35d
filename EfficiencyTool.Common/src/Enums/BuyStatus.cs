namespace EfficiencyTool.Common.Enums
{
    public enum BuyStatus
    {
        /// <summary>
        /// Passed to GAHelper.SetBuyStatus. NoLogin is zero, the value an unset field holds.
        /// </summary>
        NoLogin,
        Login,
        LoginBuy
    }
}
