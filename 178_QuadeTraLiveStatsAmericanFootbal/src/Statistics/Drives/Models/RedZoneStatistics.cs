/*
 * Red zone record for one drive. Team, drive and period are fixed at construction, while the
 * outcome flags, score delta and end type are filled in later.
 * TotalRedZoneStatistics.AppendStatistics sums these records into team totals.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models
{
    public class RedZoneStatistics
    {
        public TeamId TeamId { get; }

        public Guid DriveId { get; }

        public Period Period { get; }
        
        public bool InRedZone { get; set; }

        public bool Scored { get; set; }

        public bool Touchdown { get; set; }

        public bool PassingTouchdown { get; set; }

        public bool RushingTouchdown { get; set; }
        
        public bool FieldGoal { get; set; }

        public int ScoreDelta { get; set; }

        /// <summary>
        /// A null EndType leaves every end-type counter in the totals unchanged.
        /// </summary>
        public RedZoneDriveEndType? EndType { get; set; }

        public RedZoneStatistics(TeamId teamId, Guid driveId, Period period)
        {
            // Period goes through Guard.ArgumentNotNull; team and drive id are stored as given.
            Guard.ArgumentNotNull(period, nameof(period));
            TeamId = teamId;
            DriveId = driveId;
            Period = period;
        }
    }
}
