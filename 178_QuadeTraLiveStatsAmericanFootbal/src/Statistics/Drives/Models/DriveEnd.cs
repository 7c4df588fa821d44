/*
 * Describes where, when, in which period and why a drive ended, and maps each DriveLost value to
 * the text shown in reports.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models
{
    /// <summary>
    /// How and where a drive ended; Time is the last play's end time, or null when that play has
    /// none.
    /// </summary>
    public class DriveEnd
    {
        public YardLine Spot { get; set; }

        public TimeSpan? Time { get; set; }

        public DriveLost LossReason { get; set; }

        public Period Period { get; set; }

        /// <summary>
        /// Computed on every read from LossReason, so it always matches the current reason.
        /// </summary>
        public string LossReasonText => LossReason.ToReportString();       
    }

    public enum DriveLost
    {
        Unknown,
        Touchdown,
        FieldGoalMade,
        FieldGoalMissed,
        Fumble,
        Punt,
        Downs,
        Safety,
        Interception,
        EndOfHalf
    }

    public static class DriveEndExtension
    {
        /// <summary>
        /// Touchdown, field goal made and safety get an asterisk prefix, and missed field goal and
        /// end of half get custom text. Every other value falls back to the enum name, so Punt
        /// gives "Punt" and Downs gives "Downs".
        /// </summary>
        public static string ToReportString(this DriveLost driveLost)
        {
            switch (driveLost)
            {
                case DriveLost.Touchdown:
                    return "*TOUCHDOWN";
                case DriveLost.FieldGoalMade:
                    return "*FIELD GOAL";
                case DriveLost.FieldGoalMissed:
                    return "Missed FG";
                case DriveLost.Safety:
                    return "*SAFETY";
                case DriveLost.EndOfHalf:
                    return "End of half";
                default:
                    return driveLost.ToString();
            }
        }
    }
}
