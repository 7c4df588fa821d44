using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;

/// <summary>
/// Represents the configuration for timeouts section in a scoresheet report.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record TimeoutConfiguration
{
    /// <summary>
    /// Gets a value indicating the number of configurable timeouts available during the 1st and 2nd quarters.
    /// </summary>
    [DataMember]
    public required int FirstHalfTimeoutsCount { get; init; }

    /// <summary>
    /// Gets a value indicating the number of configurable timeouts available during the 3rd and 4th quarters.
    /// </summary>
    [DataMember]
    public required int SecondHalfTimeoutsCount { get; init; }

    /// <summary>
    /// Gets a value indicating the number of configurable timeouts available during overtime.
    /// </summary>
    [DataMember]
    public required int OvertimesTimeoutsCount { get; init; }
}
