/*
 * Pairs an ETag string with an integer part number; arrays of these records form the eTags list of
 * ReportsUploadRequest.
 */
#pragma warning disable 8618

using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Reports.Contracts.V1;

[DataContract]
public sealed record ReportsUploadETag
{
    [DataMember(Name = "eTag")]
    [JsonPropertyName("eTag")]
    public string ETag { get; init; }

    /// <summary>
    /// As an int, this defaults to 0 when the payload omits it, rather than being null.
    /// </summary>
    [DataMember(Name = "partNumber")]
    [JsonPropertyName("partNumber")]
    public int PartNumber { get; init; }
}
