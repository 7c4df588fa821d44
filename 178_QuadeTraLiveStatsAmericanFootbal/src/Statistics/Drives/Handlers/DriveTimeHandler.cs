/*
 * Computes a drive's elapsed time from countdown clock readings, returning zero when either end is
 * missing.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Handlers
{
    public static class DriveTimeHandler
    {
        public static TimeSpan GetDriveTime(DriveStart driveStart, DriveEnd driveEnd, int periodLengthMinutes)
        {
            if (driveStart == null || driveEnd == null)
            {
                return TimeSpan.Zero;
            }

            // Across periods, 2:00 left at the start plus 15 minus 12:00 left at the end gives
            // 5:00. A null end time counts as zero.
            return driveStart.Period.Number != driveEnd.Period.Number
                       ? driveStart.Time + (TimeSpan.FromMinutes(periodLengthMinutes) - driveEnd.Time.GetValueOrDefault())
                       : driveStart.Time - driveEnd.Time.GetValueOrDefault();
        }
    }
}
