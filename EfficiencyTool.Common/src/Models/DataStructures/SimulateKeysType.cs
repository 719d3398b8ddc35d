namespace EfficiencyTool.Common.Models.DataStructures
{
    /// <summary>
    /// One step of a key sequence: a key chord, a wait or a text.
    /// </summary>
    public enum SimulateKeysType
    {
        HotKey,
        WaitTime,
        Text
    }
}
