/*
 * Holds a drive's id, its team and its starting yard line. It also defines the payloads raised
 * when a drive is changed or added, each tagged with the fixture and correlation id.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public class Drive : IIdentifiable<Guid>
    {
        public Drive(Guid driveId,
            TeamId teamId)
        {
            Id = driveId;
            TeamId = teamId;
        }

        /// <summary>
        /// Fixed at construction, while TeamId and StartYardLine stay writable. StartYardLine is
        /// null until it is assigned.
        /// </summary>
        public Guid Id { get; }

        public TeamId TeamId { get; set; }

        public YardLine StartYardLine { get; set; }
    }

    public class DriveChangedEventArgs
    {
        public DriveChangedEventArgs(string fixtureId,
            Guid correlationId,
            Drive drive)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            Drive = drive;
        }

        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public Drive Drive { get; }
    }

    public class DriveAddedEventArgs
    {
        public DriveAddedEventArgs(string fixtureId,
            Guid correlationId,
            Drive drive,
            Guid? previousDriveId)
        {
            FixtureId = fixtureId;
            CorrelationId = correlationId;
            Drive = drive;
            PreviousDriveId = previousDriveId;
        }

        public string FixtureId { get; }
        public Guid CorrelationId { get; }
        public Drive Drive { get; }
        /// <summary>
        /// Nullable; the constructor stores whatever the caller passes without checking it.
        /// </summary>
        public Guid? PreviousDriveId { get; }
    }
}
