/*
 * Fetches a fixture's box score statistics in two ways: between two period times, or between two
 * optional action ids.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Statistics;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Services
{
    public interface IStatisticsService
    {
        List<BoxScoreStatistic> GetStatistics(string fixtureId, PeriodTime timeFrom, PeriodTime timeTo);
        List<BoxScoreStatistic> GetStatistics(string fixtureId, int? actionIdFrom, int? actionIdTo);
    }
}
