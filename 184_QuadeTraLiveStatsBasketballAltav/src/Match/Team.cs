/*
 * Internal pair of teams for a match. Each team has its own scoreboard tagged with its id and a
 * set of players ordered by shirt number. CreateTeams is the only way to build them, and it links
 * each team to the other as Opponent.
 */
#region Using Directives

using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    internal class Team
    {
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int")]
        public TeamIdDto Id { get; }
        public TeamScoreboardViewModel Scoreboard { get; }
        public SortedSet<PlayerViewModel> Players { get; private set; }
        public Team Opponent { get; private set; }

        private Team(TeamIdDto id)
        {
            Id = id;
            Scoreboard = new TeamScoreboardViewModel()
            {
                Id = id
            };
            Players = new SortedSet<PlayerViewModel>(new PlayerShirtNumberComparer());
        }

        public static void CreateTeams(out Team team1, out Team team2)
        {
            team1 = new Team(TeamIdDto.Team1);
            team2 = new Team(TeamIdDto.Team2);
            team1.Opponent = team2;
            team2.Opponent = team1;
        }

        public void SortPlayers()
        {
            // Rebuilds the set with the same comparer, which re-sorts players whose shirt numbers
            // changed in place; players with equal numbers collapse to one.
            Players = new SortedSet<PlayerViewModel>(Players, new PlayerShirtNumberComparer());
        }
    }
}
