/*
 * Names the two conversion directions between image and Base64, serialized by name.
 */
namespace EfficiencyTool.Action.Enums
{
    [Newtonsoft.Json.JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
    public enum ImageAndBase64ConvertType : int
    {
        ImageToBase64 = 0,
        Base64ToImage = 1,
    }
}
