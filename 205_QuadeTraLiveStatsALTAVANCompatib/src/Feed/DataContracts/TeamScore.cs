/*
 * Gives one team's figures inside a status message: team number, score, timeouts remaining and
 * fouls, all serialized as ints.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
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
    }
}
