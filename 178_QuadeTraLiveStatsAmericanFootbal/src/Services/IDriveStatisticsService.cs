/*
 * Provides drive statistics for a fixture: team totals, either for all periods or limited by a
 * period filter, and the statistics of a single drive by id, and raises an event when drive
 * statistics are updated.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models.TotalStatistics;
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IDriveStatisticsService
    {
        event EventHandler<DriveStatisticUpdatedEventArgs> DriveStatisticsUpdated;
        /// <summary>
        /// The two overloads differ only in the extra PeriodFilter argument.
        /// </summary>
        TotalDriveStatistics GetTotalTeamDriveStatistics(string fixtureId, TeamId teamId);
        TotalDriveStatistics GetTotalTeamDriveStatistics(string fixtureId, TeamId teamId, PeriodFilter periodFilter);
        DriveStatistics GetDriveStatisticsOrDefault(string fixtureId, Guid driveId);
    }
}
