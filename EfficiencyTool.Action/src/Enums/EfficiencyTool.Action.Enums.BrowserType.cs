/*
 * Lists the browser choices, which Newtonsoft.Json writes as names, not numbers.
 */
namespace EfficiencyTool.Action.Enums
{
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum BrowserType : int
    {
        Default = 0,
        IE = 1,
        Edge = 2,
        Google = 3,
    }
}
