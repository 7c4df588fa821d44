using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Reports.Scoresheet;

/// <summary>
/// Foul limits used by the scoresheet. The shown code does not check ranges, so zero or negative
/// values pass through unchanged.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record FoulsConfiguration
{
    /// <summary>
    /// The number of regular (not technical or flagrant) fouls that can be assigned to a player before they are disqualified.
    /// </summary>
    [DataMember]
    public required int PlayerRegularFoulsCount { get; init; }

    /// <summary>
    /// The number of regular (not technical or flagrant) fouls that can be assigned to a coach before they are disqualified.
    /// </summary>
    [DataMember]
    public required int CoachRegularFoulsCount { get; init; }

    /// <summary>
    /// The number of the last regulation period in the first half of the game.
    /// </summary>
    [DataMember]
    public required int LastRegulationPeriodNumberInFirstHalf { get; init; }
}
