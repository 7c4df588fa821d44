/*
 * Derives how and where a drive ended from the statistics of its last play. A null play or a
 * kickoff yields no DriveEnd. Otherwise the outcome is chosen by checks in a fixed order: field
 * goal, punt, interception, lost fumble, score, failed fourth down, end of half. The first check
 * that matches wins, and anything else is Unknown. The spot defaults to the play's end yard line.
 * Field goals, punts and interceptions use the line of scrimmage, and a lost fumble uses its
 * recovery spot.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Handlers
{
    public static class DriveEndHandler
    {
        public static DriveEnd GetDriveEndOrDefault(PlayStatistics lastDrivePlay)
        {
            // A kickoff as the last play produces no drive end, just like a missing play.
            if (lastDrivePlay == null || lastDrivePlay.PlayType == PlayType.Kickoff)
            {
                return null;
            }

            YardLine driveEndLine;
            var lossReason = GetDriveLossReasonOrDefault(lastDrivePlay, out driveEndLine);

            return new DriveEnd
            {
                LossReason = lossReason,
                Spot = driveEndLine,
                Time = lastDrivePlay.EndTime,
                Period = lastDrivePlay.Period,
            };
        }

        private static DriveLost GetDriveLossReasonOrDefault(PlayStatistics playStats, out YardLine driveEndLine)
        {
            // This default spot is kept for the score, downs, end-of-half and Unknown outcomes.
            driveEndLine = playStats.EndYardLine;

            if (playStats.FieldGoal != null)
            {
                driveEndLine = playStats.LineOfScrimmage;
                // Every field goal result other than Made counts as missed.
                return playStats.FieldGoal.Result != FieldGoalResult.Made ? DriveLost.FieldGoalMissed : DriveLost.FieldGoalMade;
            }

            if (playStats.Punts?.Length > 0)
            {
                driveEndLine = playStats.LineOfScrimmage;
                return DriveLost.Punt;
            }

            if (playStats.Pass != null && playStats.Pass.Intercepted)
            {
                driveEndLine = playStats.LineOfScrimmage;
                return DriveLost.Interception;
            }

            // Only the first fumble with Loss set matters; fumbles the team kept are ignored.
            // Because the interception check runs first, an intercepted pass is reported as
            // Interception even if a lost fumble follows.
            var losingFumble = playStats.Fumbles?.FirstOrDefault(x => x.Loss);
            {
                if (losingFumble != null)
                {
                    driveEndLine = losingFumble.RecoveredAtYardLine;
                    return DriveLost.Fumble;
                }
            }

            // Scores are checked only after turnovers, so an interception returned for a touchdown
            // still reports Interception.
            if (playStats.Score?.ScoringType != null)
            {
                // A field goal counts as made when ScoreDelta is positive. For example, a delta of
                // 3 gives FieldGoalMade and a delta of 0 gives FieldGoalMissed.
                return GetDriveLossReasonForScoringDrive(playStats.Score.ScoringType.Value, playStats.Score.ScoreDelta > 0);
            }

            if (playStats.Down != null && !playStats.Down.ConversionMade && playStats.Down.DownAttempt == DownNumber.Fourth)
            {
                return DriveLost.Downs;
            }

            // A null EndTime never equals zero, so a last play without an end time cannot yield
            // EndOfHalf.
            if (playStats.Period.EndsHalf() && playStats.EndTime == TimeSpan.Zero)
            {
                return DriveLost.EndOfHalf;
            }

            return DriveLost.Unknown;
        }

        /// <summary>
        /// Scoring types other than touchdown, field goal and safety map to Unknown.
        /// </summary>
        private static DriveLost GetDriveLossReasonForScoringDrive(ScoringType scoringType, bool success)
        {
            switch (scoringType)
            {
                case ScoringType.Touchdown:
                    return DriveLost.Touchdown;
                case ScoringType.FieldGoal:
                    return success ? DriveLost.FieldGoalMade : DriveLost.FieldGoalMissed;
                case ScoringType.Safety:
                    return DriveLost.Safety;
                default:
                    return DriveLost.Unknown;
            }
        }
    }
}
