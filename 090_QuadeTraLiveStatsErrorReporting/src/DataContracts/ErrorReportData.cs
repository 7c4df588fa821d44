/*
 * Data contracts describing one error report: ErrorReportData is the root and nests the license,
 * per-fixture details, a screenshot and version information. Each is mapped to camel-case
 * serialized names through DataMember.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core.Versioning;

namespace QuadeTra.LiveStats.ErrorReporting.DataContracts;

[DataContract]
public sealed class ErrorReportData
{
    /// <summary>
    /// Required makes object initializers set every property, yet the string ones may still be set
    /// to null.
    /// </summary>
    [DataMember(Name = "userErrorText")]
    public required string? UserErrorText { get; set; }

    [DataMember(Name = "deviceName")]
    public required string? DeviceName { get; set; }

    [DataMember(Name = "applicationName")]
    public required string? ApplicationName { get; set; }

    [DataMember(Name = "submittedInGame")]
    public required bool SubmittedInGame { get; set; }

    [DataMember(Name = "license")]
    public required License License { get; set; }

    [DataMember(Name = "fixtureData")]
    public required FixtureData[] FixtureData { get; set; }

    [DataMember(Name = "screenShot")]
    public required ImageInfo ScreenShot { get; set; }

    [DataMember(Name = "versionInfo")]
    public required VersionInformation VersionInfo { get; set; }

    [DataMember(Name = "environment")]
    public required string? Environment { get; set; }

    [DataMember(Name = "userEmail")]
    public required string? UserEmail { get; set; }
}
