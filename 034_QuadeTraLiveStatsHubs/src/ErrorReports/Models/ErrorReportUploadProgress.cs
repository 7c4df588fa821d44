/*
 * Serialized payload for error report upload progress on one fixture, with all four members
 * required and sent under camelCase names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ErrorReports.Models;

[DataContract]
public sealed class ErrorReportUploadProgress
{
    [DataMember(IsRequired = true, Name = "fixtureId")]
    public string FixtureId { get; set; }

    [DataMember(IsRequired = true, Name = "totalSize")]
    public long TotalSize { get; set; }

    [DataMember(IsRequired = true, Name = "uploadedSize")]
    public long UploadedSize { get; set; }

    [DataMember(IsRequired = true, Name = "uploadedPercentage")]
    public int UploadedPercentage { get; set; }
}
