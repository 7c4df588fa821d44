using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;

/// <summary>
/// Represents the configuration for generating a scoresheet report.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record ScoresheetConfiguration
{
    /// <summary>
    /// Gets a value indicating whether the report should display "Unofficial results" watermark.
    /// </summary>
    [DataMember]
    public required bool IsUnofficialResultsWatermarkPermanent { get; init; }

    /// <summary>
    /// Gets an object representing the timeouts configuration.
    /// </summary>
    [DataMember]
    public required TimeoutConfiguration Timeouts { get; init; }

    /// <summary>
    /// Gets an object representing the ink configuration.
    /// </summary>
    [DataMember]
    public required ReportInkConfiguration ReportInk { get; init; }

    /// <summary>
    /// Gets an object representing the running score configuration.
    /// </summary>
    [DataMember]
    public required RunningScoreConfiguration RunningScore { get; init; }

    /// <summary>
    /// Gets an object representing the fouls configuration.
    /// </summary>
    [DataMember]
    public required FoulsConfiguration Fouls { get; init; }

    /// <summary>
    /// Gets an object representing the team configuration.
    /// </summary>
    [DataMember]
    public required TeamConfiguration Team { get; init; }
}
