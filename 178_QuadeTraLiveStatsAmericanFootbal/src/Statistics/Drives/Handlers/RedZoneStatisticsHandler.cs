/*
 * Builds red zone figures for one drive. It returns null unless some snap was spotted at or past
 * the opponent's 20-yard line. Otherwise it totals the drive team's points, classifies how the
 * drive ended and marks touchdowns or field goals from the drive's last play.
 */
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Handlers
{
    public static class RedZoneStatisticsHandler
    {
        public static RedZoneStatistics GetRedZoneStatistics(DriveStatistics drive, PlayStatistics[] playStats, bool gameFinished, FieldRules fieldRules)
        {
            // IsGreaterOrEqual compares against this line from the drive team's side, using the
            // field rules.
            var redZoneLine = new YardLine(drive.TeamId.GetOppositeTeam(), 20);

            if (playStats == null || !playStats.Any() || drive.Start == null)
            {
                return null;
            }

            // Only snaps count, so a non-snap play reaching the 20 does not make the drive a red
            // zone trip.
            if (!playStats.Any(x => x.PlayType == PlayType.Snap && x.LineOfScrimmage != null && x.LineOfScrimmage.IsGreaterOrEqual(redZoneLine, drive.TeamId, fieldRules)))
            {
                return null;
            }

            // Every scoring play by the drive team is summed, for example 6 and 1 give 7. Scored
            // depends only on that total being positive.
            var scoreTotal = playStats
               .Where(x => x.Score != null)
               .Where(x => x.Score.TeamId == drive.TeamId)
               .Sum(x => x.Score.ScoreDelta);

            // This is null when no play carries the LastInDrive flag, and then the touchdown and
            // field goal flags stay false.
            var lastInDrivePlay = playStats.LastOrDefault(x => x.LastInDrive);

            var redZoneStatistics = new RedZoneStatistics(drive.TeamId, drive.DriveId, drive.Start.Period)
                                    {
                                        InRedZone = true,
                                        Scored = scoreTotal > 0,
                                        ScoreDelta = scoreTotal,
                                        EndType = GetRedZoneDriveEnd(drive.End?.LossReason, lastInDrivePlay, gameFinished)
                                    };

            if (lastInDrivePlay?.Score?.ScoringType != null)
            {
                if (lastInDrivePlay.Score.ScoringType == ScoringType.Touchdown)
                {
                    redZoneStatistics.Touchdown = true;
                    // The rushing and passing flags come from the same last play, so both stay
                    // false for a touchdown scored another way.
                    redZoneStatistics.RushingTouchdown = lastInDrivePlay.Rushes?.Any(x => x.Touchdown) == true;
                    redZoneStatistics.PassingTouchdown = lastInDrivePlay.Pass?.Touchdown == true;
                }
                else if (lastInDrivePlay.Score.ScoringType == ScoringType.FieldGoal)
                {
                    redZoneStatistics.FieldGoal = true;
                }
            }

            return redZoneStatistics;
        }

        private static RedZoneDriveEndType? GetRedZoneDriveEnd(
            DriveLost? driveLostReason,
            PlayStatistics lastInDrivePlayStatistics,
            bool gameFinished)
        {
            // Unlisted reasons such as a punt or a touchdown give a null end type. EndOfHalf gives
            // a value only when the last play's period ends a half.
            switch (driveLostReason)
            {
                case DriveLost.FieldGoalMissed: return RedZoneDriveEndType.FieldGoalMissed;
                case DriveLost.Downs: return RedZoneDriveEndType.Downs;
                case DriveLost.Interception: return RedZoneDriveEndType.Interception;
                case DriveLost.Fumble: return RedZoneDriveEndType.Fumble;
                case DriveLost.EndOfHalf:
                    if (lastInDrivePlayStatistics.Period.EndsHalf())
                    {
                        return gameFinished ? RedZoneDriveEndType.EndOfGame : RedZoneDriveEndType.EndOfHalf;
                    }

                    break;
            }

            return null;
        }
    }
}
