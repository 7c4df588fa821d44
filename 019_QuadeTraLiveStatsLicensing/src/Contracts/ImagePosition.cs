using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Licensing.Contracts;

// This should really be called `ImageCategory`,
// but the contract has to remain the same to ensure backward compatibility.
[DataContract]
[JsonConverter(typeof(TolerantStringEnumConverter))]
public enum ImagePosition
{
    /// <summary>
    /// Unspecified has no EnumMember, so ToEnum never matches it by text. It is reached only as the
    /// default for unknown or missing values.
    /// </summary>
    Unspecified,

    [EnumMember(Value = "HEADER")]
    Header,

    [EnumMember(Value = "FOOTER")]
    Footer
}
