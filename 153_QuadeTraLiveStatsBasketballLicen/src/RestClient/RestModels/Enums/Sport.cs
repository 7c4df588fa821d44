/*
 * Sport in license data. "basketball" is the only named value, 0 is Unspecified, and
 * SportEnumConverter handles JSON.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums
{
    [DataContract]
    [JsonConverter(typeof(SportEnumConverter))]
    public enum Sport
    {
        Unspecified = 0,
        [EnumMember(Value = "basketball")]
        Basketball = 1
    }
}
