/*
 * Per-team drive totals. The red zone and time-of-possession objects are created with each
 * instance and cannot be replaced, so callers accumulate into them through their AppendStatistics
 * methods.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models.TotalStatistics
{
    public class TotalDriveStatistics
    {
        public TeamId TeamId { get; }

        public int PointsOffTurnover { get; set; }

        public TotalRedZoneStatistics RedZoneStatistics { get; } = new TotalRedZoneStatistics();

        public TotalTimeOfPossessionStatistics TimeOfPossession { get; } = new TotalTimeOfPossessionStatistics();

        public TotalDriveStatistics(TeamId teamId)
        {
            this.TeamId = teamId;
        }
    }
}
