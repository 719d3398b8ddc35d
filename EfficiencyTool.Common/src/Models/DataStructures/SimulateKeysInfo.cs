namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// A stored step of a key sequence.
    /// </summary>
    public class SimulateKeysInfo
    {
        public SimulateKeysType Type { get; set; }

        public string Value { get; set; }
    }
}
