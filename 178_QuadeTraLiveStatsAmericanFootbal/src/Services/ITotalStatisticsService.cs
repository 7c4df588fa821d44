/*
 * Gives a team's total statistics for a fixture, with a second overload that limits them by a
 * period filter passed as an extra argument.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Totals;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface ITotalStatisticsService
    {
        TeamTotalStatistics GetTeamTotalStatistics(string fixtureId, TeamId teamId);
        TeamTotalStatistics GetTeamTotalStatistics(string fixtureId, TeamId teamId, PeriodFilter periodFilter);
    }
}
