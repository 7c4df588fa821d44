/*
 * Match rules held as plain integers: the set count, the points needed to win a normal set or the
 * tiebreak, the point interval for court switches in each, and the per-set limits on timeouts and
 * substitutions.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData
{
    [DataContract]
    public class Rules
    {
        /// <summary>
        /// Each value stays 0 until set, because none of these ints is nullable.
        /// </summary>
        [DataMember(Name ="numberOfSets")]
        public int NumberOfSets { get; set; }

        [DataMember(Name = "pointsToWinSet")]
        public int PointsToWinSet { get; set; }

        [DataMember(Name = "pointsToWinTiebreak")]
        public int PointsToWinTiebreak { get; set; }

        [DataMember (Name = "pointsForCourtSwitch")]
        public int PointsForCourtSwitch { get; set; }

        [DataMember(Name = "pointsForCourtSwitchOnTiebreak")]
        public int PointsForCourtSwitchOnTiebreak { get; set; }

        [DataMember (Name = "timeoutsAllowedPerSet")]
        public int TimeoutsAllowedPerSet { get; set; }

        [DataMember (Name ="substitutionsAllowedPerSet")]
        public int SubstitutionsAllowedPerSet { get; set; }
    }
}
