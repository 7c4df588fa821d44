/*
 * V2 match rules: V1's integer set, point, court-switch, timeout and substitution settings plus a
 * golden-set flag.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

[DataContract]
public class Rules
{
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

    /// <summary>
    /// Added in V2 and not nullable, so a new Rules object holds false until set.
    /// </summary>
    [DataMember(Name = "useGoldenSet")]
    public bool UseGoldenSet { get; set; }
}
