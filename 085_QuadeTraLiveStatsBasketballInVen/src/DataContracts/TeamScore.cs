/*
 * Data contract for one team's line in a status message: team number, score, timeouts remaining,
 * fouls and team fouls. Every member is an int, so the shallow MemberwiseClone in Clone yields a
 * fully independent copy.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    public class TeamScore
    {
        [DataMember(Name = "teamNumber")]
        public int TeamNumber { get; set; }

        [DataMember(Name = "score")]
        public int Score { get; set; }

        [DataMember(Name = "timeoutsRemaining")]
        public int TimeoutsRemaining { get; set; }

        [DataMember(Name = "fouls")]
        public int Fouls { get; set; }

        [DataMember(Name = "teamFouls")]
        public int TeamFouls { get; set; }

        public TeamScore Clone()
        {
            return (TeamScore)MemberwiseClone();
        }
    }
}
