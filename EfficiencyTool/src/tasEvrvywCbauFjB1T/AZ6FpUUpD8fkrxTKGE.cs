namespace tasEvrvywCbauFjB1T
{
    /// <summary>
    /// The members of the hidden resource class that the default actions read, under their own
    /// names. The resources ship without content, so each gives none.
    /// </summary>
    internal partial class AZ6FpUUpD8fkrxTKGE
    {
        internal static string tRdWrb8MUm() => null;

        internal static string wstW3gXWiW() => null;

        internal static string awgWUvSHFV() => null;

        internal static string B9qWu53Enw() => null;

        internal static string k97WxrhfIp() => null;

        internal static string xIiW7nqB7X() => null;

        internal static string zZIW6bw29j() => null;

        internal static string k6kWRLMFlG() => null;

        internal static string rA6W2ImQQd() => null;

        internal static string I7KWG2nqnc() => null;

        internal static string ehFWz5Yl7o() => null;

        internal static string u5WWjHEL7U() => null;

        internal static string bxLtirwrXy() => null;

        internal static string qdFtmQouag() => null;

        internal static string MXKtWu4TLn() => null;

        internal static string H8vtEopVEx() => null;

        internal static string HystQMvioI() => null;

        internal static string FBrtNJfMZZ() => null;
    }
}
