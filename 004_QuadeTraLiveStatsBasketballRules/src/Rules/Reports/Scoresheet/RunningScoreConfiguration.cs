using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;

/// <summary>
/// Size of the running-score grid. The shown code does not relate the two values or check their
/// range.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record RunningScoreConfiguration
{
    /// <summary>
    /// The maximum number of points that need to be recorded in the running score grid.
    /// </summary>
    [DataMember]
    public required int MaxPoints { get; init; }

    /// <summary>
    /// The number of columns in running score grid.
    /// </summary>
    [DataMember]
    public required int ColumnCount { get; init; }
}
