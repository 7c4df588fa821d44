/*
 * Record sending a file name together with an array of ReportsUploadETag entries, each tying an
 * ETag to its part number.
 */
#pragma warning disable 8618

using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Reports.Contracts.V1;

[DataContract]
public sealed record ReportsUploadRequest
{
    [DataMember(Name = "fileName")]
    [JsonPropertyName("fileName")]
    public string FileName { get; init; }

    /// <summary>
    /// Nothing initializes this array, so it stays null unless the payload or an initializer sets
    /// it.
    /// </summary>
    [DataMember(Name = "eTags")]
    [JsonPropertyName("eTags")]
    public ReportsUploadETag[] ETags { get; init; }
}
