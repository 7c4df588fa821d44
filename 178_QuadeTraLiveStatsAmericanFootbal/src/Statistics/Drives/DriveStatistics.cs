/*
 * Holds the figures for one drive of one team: DriveId and TeamId are fixed by the constructor,
 * and every other counter, flag and nested model is filled in through public setters. Possession
 * time is worked out on demand by GetDriveTimeOfPossession, which sums the entries of
 * TimeOfPossessionPerPlay and is separate from the settable DriveTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives
{
    public class DriveStatistics
    {
        public Guid DriveId { get; }

        public TeamId TeamId { get; }

        public bool ScoringDrive { get; set; }

        public bool IsKickoffDrive { get; set; }
        
        public bool CommittedTurnover { get; set; }

        public int PlayCount { get; set; }

        public int YardsAdvanced { get; set; }

        public int ThirdDowns { get; set; }

        public int ThirdDownConversions { get; set; }

        public int FourthDowns { get; set; }

        public int FourthDownConversions { get; set; }

        public TimeSpan DriveTime { get; set; }

        /// <summary>
        /// Starts as an empty list rather than null, though the setter can still replace it.
        /// </summary>
        public List<ScoreWithPeriod> PointsOffTurnover { get; set; } = new List<ScoreWithPeriod>();

        public DriveStart Start { get; set; }

        public DriveEnd End { get; set; }

        public RedZoneStatistics RedZone { get; set; }

        /// <summary>
        /// Each Guid key holds a single entry, so each key adds exactly one Time to
        /// GetDriveTimeOfPossession.
        /// </summary>
        public Dictionary<Guid, TimeOfPossession> TimeOfPossessionPerPlay { get; set; } = new Dictionary<Guid, TimeOfPossession>();

        public TimeSpan GetDriveTimeOfPossession()
        {
            var driveTime = TimeSpan.Zero;

            // Only the values are summed and the keys are ignored. An empty dictionary gives
            // TimeSpan.Zero, and entries of 0:30 and 1:15 give 1:45.
            foreach (var play in TimeOfPossessionPerPlay.Select(x => x.Value))
            {
                driveTime += play.Time;
            }

            return driveTime;
        }

        /// <summary>
        /// Start, End and RedZone have no initializer, so they keep their default until a caller
        /// assigns them.
        /// </summary>
        public DriveStatistics(Guid driveId, TeamId teamId)
        {
            DriveId = driveId;
            TeamId = teamId;
        }
    }
}
