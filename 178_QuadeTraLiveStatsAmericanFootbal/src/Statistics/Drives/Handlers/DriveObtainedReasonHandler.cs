/*
 * Works out how a team gained possession from the way the previous drive ended, mapping each
 * DriveLost reason to a DriveObtained reason.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Handlers
{
    public static class DriveObtainedReasonHandler
    {
        public static DriveObtained GetDriveObtainedReason(PlayStatistics lastDrivePlay)
        {
            var previousDrive = DriveEndHandler.GetDriveEndOrDefault(lastDrivePlay);
            // When no end is recorded for the previous drive, the reason is Unknown.
            return previousDrive != null
                       ? GetDriveStart(previousDrive)
                       : DriveObtained.Unknown;
        }

        private static DriveObtained GetDriveStart(DriveEnd previousDriveEnd)
        {
            var endOfHalf = IsEndOfHalf(previousDriveEnd);
            // Scores, safeties and half endings lead to a kickoff. A drive ending at exactly zero
            // clock in a half-ending period also counts, so a punt at 0:00 there gives Kickoff,
            // not Punt.
            if (previousDriveEnd.LossReason.In(DriveLost.Touchdown, DriveLost.FieldGoalMade, DriveLost.Safety, DriveLost.EndOfHalf) || endOfHalf)
            {
                return DriveObtained.Kickoff;
            }

            switch (previousDriveEnd.LossReason)
            {
                case DriveLost.FieldGoalMissed:
                    return DriveObtained.FieldGoalMissed;
                case DriveLost.Fumble:
                    return DriveObtained.Fumble;
                case DriveLost.Interception:
                    return DriveObtained.Interception;
                case DriveLost.Punt:
                    return DriveObtained.Punt;
                case DriveLost.Downs:
                    return DriveObtained.Downs;
                case DriveLost.Unknown:
                    return DriveObtained.Unknown;
                default:
                    // Any reason not handled here or in the first check throws.
                    throw new ArgumentOutOfRangeException(nameof(previousDriveEnd.LossReason), previousDriveEnd.LossReason, null);
            }
        }

        private static bool IsEndOfHalf(DriveEnd previousDriveEnd)
        {
            // Both conditions are needed, because a zero clock in a period that does not end a
            // half is no kickoff.
            return previousDriveEnd.Period.EndsHalf() && previousDriveEnd.Time.Equals(TimeSpan.Zero);
        }
    }
}
