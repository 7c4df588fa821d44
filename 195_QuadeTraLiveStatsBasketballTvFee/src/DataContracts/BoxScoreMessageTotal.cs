/*
 * Totals for one team: a line per player and a team line. Both start non-null and empty.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(BoxScoreMessageStats))]
    [KnownType(typeof(BoxScoreMessagePlayerStats))]
    [KnownType(typeof(BoxScoreMessageTeamStats))]
    public class BoxScoreMessageTotal
    {
        [DataMember(Name = "players")]
        public BoxScoreMessagePlayerStats[] Players { get; set; }

        [DataMember(Name = "team")]
        public BoxScoreMessageTeamStats Team { get; set; }

        public BoxScoreMessageTotal()
        {
            Players = new BoxScoreMessagePlayerStats[0];
            Team = new BoxScoreMessageTeamStats();
        }

        /// <summary>
        /// Clone reads Players.Length directly, so Players must not be null. A null Team stays
        /// null, and each player line is cloned on its own.
        /// </summary>
        public BoxScoreMessageTotal Clone()
        {
            var clone = (BoxScoreMessageTotal)MemberwiseClone();

            clone.Team = Team?.Clone();
            clone.Players = new BoxScoreMessagePlayerStats[Players.Length];
            for (var i = 0; i < Players.Length; i++) 
                clone.Players[i] = Players[i]?.Clone();

            return clone;
        }
    }
}
