/*
 * Role of a match image, HEADER or FOOTER on the wire. JSON conversion goes through
 * ImageTypeEnumConverter, and 0 is Unspecified.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.Enums
{
    [DataContract]
    [JsonConverter(typeof(ImageTypeEnumConverter))]
    public enum ImageType
    {
        Unspecified = 0,
        [DataMember(Name = "HEADER")]
        Header = 1,
        [DataMember(Name = "FOOTER")]
        Footer = 2
    }
}
