using EfficiencyTool.Common.Utils;

namespace EfficiencyTool.Factories
{
    /// <summary>
    /// The current steps of the built-in compound actions, which replace the steps of older stored
    /// copies. Their steps ship only in the hidden resources, so none are given here.
    /// </summary>
    public static class DefaultCategory
    {
        public static DefaultAction ScreenshotItem => new DefaultAction(ScreenshotActionUtil.GetScreenshotActionJson(), ScreenshotActionUtil.GetVaribales());

        public static DefaultAction PushpinItem => new DefaultAction(PushpinUtil.GetJson(), PushpinUtil.GetVariables());

        public static DefaultAction BarCodeItem => new DefaultAction(null, null);

        public static DefaultAction ShutdownItem => new DefaultAction(null, null);

        public static DefaultAction CancelShutdownItem => new DefaultAction(null, null);
    }

    public class DefaultAction
    {
        public DefaultAction(string json, string variables)
        {
            Json = json;
            Variables = variables;
        }

        public string Json { get; }

        public string Variables { get; }
    }
}
