/*
 * Screenshot payload: image bytes as a Base64 string plus an optional format label.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ErrorReporting.DataContracts;

[DataContract]
public sealed class ImageInfo
{
    [DataMember(Name = "base64")]
    public required string Base64 { get; set; }

    [DataMember(Name = "format")]
    public string? Format { get; set; }
}
