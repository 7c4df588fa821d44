/*
 * Serializable scoreboard holding both teams; both members are required when deserializing.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard
{
    [DataContract]
    public class ScoreboardViewModel
    {
        [DataMember(Name = "team1", IsRequired = true)]
        public TeamViewModel Team1 { get; set; }

        [DataMember(Name = "team2", IsRequired = true)]
        public TeamViewModel Team2 { get; set; }
    }
}
