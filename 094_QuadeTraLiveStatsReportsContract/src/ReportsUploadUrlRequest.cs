/*
 * Record naming a file and one integer part number, using the same camel-case keys for
 * DataContract and JSON serialization.
 */
#pragma warning disable 8618

using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Reports.Contracts.V1;

[DataContract]
public sealed record ReportsUploadUrlRequest
{
    [DataMember(Name = "fileName")]
    [JsonPropertyName("fileName")]
    public string FileName { get; init; }

    [DataMember(Name = "partNumber")]
    [JsonPropertyName("partNumber")]
    public int PartNumber { get; init; }
}
