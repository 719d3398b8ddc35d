using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace EfficiencyTool.Common.Utils
{
    /// <summary>
    /// The one JSON form of stored data: snake_case member names, enums by name, indented.
    /// </summary>
    public static class JsonUtil
    {
        /// <summary>
        /// Both directions share these settings, so what ObjectToJson writes reads back through
        /// JsonToObject. For example, a member UserName is stored as user_name.
        /// </summary>
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new SnakeCaseNamingStrategy() },
            Converters = { new StringEnumConverter() },
            Formatting = Formatting.Indented
        };

        public static string ObjectToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj, Settings);
        }

        public static T JsonToObject<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }
    }
}
