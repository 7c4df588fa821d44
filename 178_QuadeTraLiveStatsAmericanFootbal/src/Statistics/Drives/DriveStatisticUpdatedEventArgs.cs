/*
 * Carries the payload for a drive statistics change: the fixture, the correlation id, when it
 * happened, the drive and its recomputed statistics. All values are set once in the constructor
 * and are read-only afterwards.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives
{
    public class DriveStatisticUpdatedEventArgs
    {
        public DateTime TimeActualUtc { get; }
        
        public string FixtureId { get; }

        public Guid CorrelationId { get; }

        public Guid DriveId { get; }

        public DriveStatistics DriveStatistics { get; }

        /// <summary>
        /// Every argument except correlationId goes through Guard.ArgumentNotDefault before it is
        /// stored, so an empty correlation id is accepted.
        /// </summary>
        public DriveStatisticUpdatedEventArgs(
            string fixtureId,
            Guid correlationId,
            DateTime timeActualUtc,
            Guid driveId,
            DriveStatistics driveStatistics)
        {
            Guard.ArgumentNotDefault(fixtureId, nameof(fixtureId));
            Guard.ArgumentNotDefault(timeActualUtc, nameof(timeActualUtc));
            Guard.ArgumentNotDefault(driveId, nameof(driveId));
            Guard.ArgumentNotDefault(driveStatistics, nameof(driveStatistics));
            this.TimeActualUtc = timeActualUtc;
            this.FixtureId = fixtureId;
            this.CorrelationId = correlationId;
            this.DriveId = driveId;
            this.DriveStatistics = driveStatistics;
        }
    }
}
