/*
 * Finds team 1 or team 2 in a TeamsMessage by matching TeamNumber.
 */
using System.Linq;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Teams;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts
{
    internal static class TeamsMessageExtensions
    {
        private static Team GetTeam(TeamsMessage teams, int teamNumber)
        {
            // First throws InvalidOperationException when no team has the number. If several teams
            // share it, the earliest one wins.
            return teams.Teams.First(t => t.TeamNumber == teamNumber);
        }

        public static Team GetTeamOne(this TeamsMessage teams)
        {
            return GetTeam(teams, 1);
        }

        public static Team GetTeamTwo(this TeamsMessage teams)
        {
            return GetTeam(teams, 2);
        }
    }
}
