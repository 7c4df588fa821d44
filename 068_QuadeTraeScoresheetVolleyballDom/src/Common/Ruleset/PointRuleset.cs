/*
 * Serializable point targets for a ruleset: points needed to win a normal set and a tiebreak, and
 * the total-point thresholds for court switches, with a separate value for tiebreaks.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset
{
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
}
