/*
 * Point thresholds of a ruleset: points needed to win a normal set and a tiebreak, and the total
 * points at which teams switch court in each.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;

[DataContract]
public class PointRuleset
{
    [DataMember(Name = "pointsToWinNormalSet")]
    public int PointsToWinNormalSet { get; set; }

    [DataMember(Name = "pointsToWinTiebreak")]
    public int PointsToWinTiebreak { get; set; }

    [DataMember(Name = "totalPointsForCourtSwitch")]
    public int TotalPointsForCourtSwitch { get; set; }

    [DataMember(Name = "totalPointsForCourtSwitchOnTiebreak")]
    public int TotalPointsForCourtSwitchOnTiebreak { get; set; }
}
