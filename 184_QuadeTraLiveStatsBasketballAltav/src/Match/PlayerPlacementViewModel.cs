/*
 * Serializable split of both teams' players into on-court and bench arrays. All four arrays are
 * required data members, so each team's court and bench lists travel together in one payload.
 */
#region Using Directives

using System.Runtime.Serialization;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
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
    }
}
