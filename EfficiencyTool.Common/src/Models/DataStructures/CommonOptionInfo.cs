namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// One button or entry of a choice window.
    /// </summary>
    public class CommonOptionInfo
    {
        public string Title { get; set; }

        public string Value { get; set; }

        public int FontSize { get; set; }

        public double IconSize { get; set; }
    }
}
