/*
 * Snapshot of who is on the pitch for both teams. It pairs each team's array of player ids with
 * that team's goalkeeper id, which is nullable. Both pairs are held in TeamsValue containers, so
 * lookups by TeamId go through GetTeamValue.
 */
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model
{
    public class PlayersOnPitch
    {
        private readonly TeamsValue<int[]> teamsPlayers;

        public int[] TeamOnePlayers => teamsPlayers.TeamOneValue;
        public int[] TeamTwoPlayers => teamsPlayers.TeamTwoValue;

        public TeamsValue<int?> TeamsGoalkeepers { get; }

        public int? TeamOneGoalkeeper => TeamsGoalkeepers.TeamOneValue;
        public int? TeamTwoGoalkeeper => TeamsGoalkeepers.TeamTwoValue;

        public PlayersOnPitch(int[] teamOnePlayers, int? teamOneGoalkeeper, int[] teamTwoPlayers, int? teamTwoGoalkeeper)
        {
            teamsPlayers = new TeamsValue<int[]>(teamOnePlayers, teamTwoPlayers);
            TeamsGoalkeepers = new TeamsValue<int?>(teamOneGoalkeeper, teamTwoGoalkeeper);
        }

        public int[] GetTeamPlayers(TeamId teamId)
        {
            return teamsPlayers.GetTeamValue(teamId);
        }
                       
        /// <summary>
        /// Returns the goalkeeper value given for that team at construction, which may be null.
        /// </summary>
        public int? GetTeamGoalkeeper(TeamId teamId)
        {
            return TeamsGoalkeepers.GetTeamValue(teamId);
        }

        /// <summary>
        /// Searches both teams' arrays linearly, so a player id found in either team yields true.
        /// </summary>
        public bool Contains(int playerId)
        {
            return TeamOnePlayers.Contains(playerId) || TeamTwoPlayers.Contains(playerId);
        }
    }
}
