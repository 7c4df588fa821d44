/*
 * V1 match rules as plain integers: number of sets, points to win a set or tiebreak, court-switch
 * points for each, and per-set timeout and substitution limits.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V1;

[DataContract]
public class Rules
{
    /// <summary>
    /// All fields are non-nullable ints, so unset rules read as zero rather than missing.
    /// </summary>
    [DataMember(Name = "numberOfSets")]
    public int NumberOfSets { get; set; }

    [DataMember(Name = "pointsToWinSet")]
    public int PointsToWinSet { get; set; }

    [DataMember(Name = "pointsToWinTiebreak")]
    public int PointsToWinTiebreak { get; set; }

    [DataMember(Name = "pointsForCourtSwitch")]
    public int PointsForCourtSwitch { get; set; }

    [DataMember(Name = "pointsForCourtSwitchOnTiebreak")]
    public int PointsForCourtSwitchOnTiebreak { get; set; }

    [DataMember(Name = "timeoutsAllowedPerSet")]
    public int TimeoutsAllowedPerSet { get; set; }

    [DataMember(Name = "substitutionsAllowedPerSet")]
    public int SubstitutionsAllowedPerSet { get; set; }
}
