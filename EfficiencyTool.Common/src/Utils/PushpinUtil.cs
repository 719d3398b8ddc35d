namespace EfficiencyTool.Common.Utils
{
    /// <summary>
    /// The steps of the default Pushpin action. They ship only in the hidden resources, so none are
    /// given here: the seeded action is stored without steps.
    /// </summary>
    public static class PushpinUtil
    {
        public static string GetJson() => null;

        public static string GetVariables() => null;
    }
}
