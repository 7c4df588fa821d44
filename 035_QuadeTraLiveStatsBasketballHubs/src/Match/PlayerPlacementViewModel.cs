/*
 * Splits the players of both teams into four arrays, by team and by court or bench, each
 * serialized under its own required name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    [DataContract]
    public class PlayerPlacementViewModel
    {
        [DataMember(Name = "team1PlayersOnCourt", IsRequired = true)]
        public PlayerViewModel[] Team1PlayersOnCourt { get; set; }

        [DataMember(Name = "team1PlayersOnBench", IsRequired = true)]
        public PlayerViewModel[] Team1PlayersOnBench { get; set; }

        [DataMember(Name = "team2PlayersOnCourt", IsRequired = true)]
        public PlayerViewModel[] Team2PlayersOnCourt { get; set; }

        [DataMember(Name = "team2PlayersOnBench", IsRequired = true)]
        public PlayerViewModel[] Team2PlayersOnBench { get; set; }

        /// <summary>
        /// Leaves all four arrays null until a caller sets them.
        /// </summary>
        public PlayerPlacementViewModel() {}
    }
}
