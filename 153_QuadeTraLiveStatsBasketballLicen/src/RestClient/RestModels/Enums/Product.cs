/*
 * Product code in license data. "FLS" is the only named value, 0 is Unspecified, and
 * ProductEnumConverter handles JSON.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums
{
    [DataContract]
    [JsonConverter(typeof(ProductEnumConverter))]
    public enum Product
    {
        Unspecified = 0,
        [EnumMember(Value = "FLS")]
        AltavelLiveStats = 1
    }
}
