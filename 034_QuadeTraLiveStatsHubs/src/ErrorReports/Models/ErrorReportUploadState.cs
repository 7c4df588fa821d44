using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.ErrorReports.Models;

/// <summary>
/// State change for one fixture's report upload as sent to clients.
/// </summary>
[DataContract]
public sealed class ErrorReportUploadState
{
    /// <summary>
    /// Fixture Identifier for which the error reports upload state was changed
    /// </summary>
    [DataMember(IsRequired = true, Name = "fixtureId")]
    public string FixtureId { get; set; } = null!;

    /// <summary>
    /// Upload status
    /// </summary>
    [DataMember(IsRequired = true, Name = "uploadStatus")]
    public ErrorReportUploadStatus UploadStatus { get; set; }
}
