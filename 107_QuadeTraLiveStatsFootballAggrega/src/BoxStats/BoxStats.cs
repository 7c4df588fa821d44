/*
 * Holds one box-stats record for each of the two teams in a shared TeamsValue, and returns them by
 * team position or by team id.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.BoxStats
{
    using Shared;
    using DomainModels = Domain.Events;

    public class BoxStats
    {
        private readonly TeamsValue<TeamBoxStats> teamsBoxStats;

        public BoxStats(
            TeamBoxStats teamOneBoxStats,
            TeamBoxStats teamTwoBoxStats)
        {
            this.teamsBoxStats = new TeamsValue<TeamBoxStats>(teamOneBoxStats, teamTwoBoxStats);
        }

        public TeamBoxStats TeamOneBoxStats => teamsBoxStats.TeamOneValue;

        public TeamBoxStats TeamTwoBoxStats => teamsBoxStats.TeamTwoValue;

        /// <summary>
        /// What an unknown team id returns is decided by TeamsValue.GetTeamValueOrDefault.
        /// </summary>
        public TeamBoxStats GetTeamBoxStats(DomainModels.TeamId teamId) => teamsBoxStats.GetTeamValueOrDefault(teamId);
    }
}
