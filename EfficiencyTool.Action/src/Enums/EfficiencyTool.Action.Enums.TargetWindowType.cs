/*
 * Holds the target window choice, of which Foreground is the only one.
 */
namespace EfficiencyTool.Action.Enums
{
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum TargetWindowType : int
    {
        Foreground = 0,
    }
}
