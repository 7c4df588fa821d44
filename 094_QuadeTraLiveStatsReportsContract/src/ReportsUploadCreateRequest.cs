/*
 * Record holding only a report type string, serialized under the key "reportType" by both
 * serializers.
 */
#pragma warning disable 8618

using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Reports.Contracts.V1;

[DataContract]
public sealed record ReportsUploadCreateRequest
{
    [DataMember(Name = "reportType")]
    [JsonPropertyName("reportType")]
    public string ReportType { get; init; }
}
