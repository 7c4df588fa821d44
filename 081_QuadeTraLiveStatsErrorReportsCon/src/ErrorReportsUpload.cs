/*
 * Contracts for uploading error reports in numbered parts, with string constants for an alert tag
 * and its parameter keys. Each property carries both a DataMember name and a matching
 * JsonPropertyName, so DataContract-based serializers and System.Text.Json use the same camelCase
 * field names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.ErrorReports.Contracts.V1;

public static class Constants
{
    public static class Alert
    {
        public const string ErrorReportTag = "errorreport";

        public static class Parameters
        {
            public const string MessageKey = "message";
            public const string EmailKey = "email";
            public const string EnvironmentKey = "environment";
            public const string ApplicationKey = "application";
        }
    }
}

[DataContract]
public sealed record ErrorReportsUploadUrlRequest
{
    /// <summary>
    /// Initialised to null! only to silence nullable warnings, so a payload without fileName leaves
    /// this null after deserialisation.
    /// </summary>
    [DataMember(Name = "fileName"), JsonPropertyName("fileName")]
    public string FileName { get; init; } = null!;

    [DataMember(Name = "partNumber"), JsonPropertyName("partNumber")]
    public int PartNumber { get; init; }
}

[DataContract]
public sealed record ErrorReportsUploadETag
{
    [DataMember(Name = "eTag"), JsonPropertyName("eTag")]
    public string ETag { get; init; } = null!;

    [DataMember(Name = "partNumber"), JsonPropertyName("partNumber")]
    public int PartNumber { get; init; }
}

[DataContract]
public sealed record ErrorReportsUploadRequest
{
    [DataMember(Name = "fileName"), JsonPropertyName("fileName")]
    public string FileName { get; init; } = null!;

    /// <summary>
    /// Each element pairs an ETag with a PartNumber, the same kind of part number sent in
    /// ErrorReportsUploadUrlRequest.
    /// </summary>
    [DataMember(Name = "eTags"), JsonPropertyName("eTags")]
    public ErrorReportsUploadETag[] ETags { get; init; } = null!;

    /// <summary>
    /// A free-form string map, and nothing here limits its keys to the Constants.Alert.Parameters
    /// names.
    /// </summary>
    [DataMember(Name = "alertParameters"), JsonPropertyName("alertParameters")]
    public Dictionary<string, string> AlertParameters { get; init; } = null!;
}

[DataContract]
public sealed record ErrorReportsUpload
{
    [DataMember(Name = "uploadId"), JsonPropertyName("uploadId")]
    public string UploadId { get; init; } = null!;

    [DataMember(Name = "fileName"), JsonPropertyName("fileName")]
    public string FileName { get; init; } = null!;
}
