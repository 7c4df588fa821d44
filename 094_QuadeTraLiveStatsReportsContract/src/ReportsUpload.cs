/*
 * Immutable record carrying an upload id and file name, written under the same camel-case keys by
 * DataContract and System.Text.Json serializers; warning CS8618 is silenced because these
 * non-nullable strings are never set in a constructor.
 */
#pragma warning disable 8618

using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Reports.Contracts.V1;

[DataContract]
public sealed record ReportsUpload
{
    [DataMember(Name = "uploadId")]
    [JsonPropertyName("uploadId")]
    public string UploadId { get; init; }

    [DataMember(Name = "fileName")]
    [JsonPropertyName("fileName")]
    public string FileName { get; init; }
}
