/*
 * Helpers for drive statistics: a period-change test, a play's end time, whether a play counts,
 * and the yards a play gained.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using System.Linq;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives
{
    internal static class StatisticsHelper
    {
        /// <summary>
        /// True only when both periods are regular and their numbers differ. Period 1 followed by
        /// period 2 gives true, while the same number, or a non-regular period on either side,
        /// gives false.
        /// </summary>
        internal static bool IsFirstDriveInPeriod(this Period previousDrivePeriod, Period currentDrivePeriod)
        {
            return previousDrivePeriod.IsRegular()
                   && currentDrivePeriod.IsRegular()
                   && previousDrivePeriod.Number != currentDrivePeriod.Number;
        }

        /// <summary>
        /// Returns null when the play has no end time; otherwise it pairs the play's period with
        /// that time.
        /// </summary>
        internal static EndTime GetPlayEndTimeOrDefault(this PlayStatistics lastPlayStatistics)
        {
            if (!lastPlayStatistics.EndTime.HasValue)
            {
                return null;
            }

            return new EndTime(lastPlayStatistics.Period, lastPlayStatistics.EndTime.Value);
        }

        /// <summary>
        /// Rushes, passes and field goals other than tries count as plays, so a play with only
        /// penalties does not. Rushes must not be null, because Any throws on a null sequence.
        /// </summary>
        internal static bool DoesPlayCount(PlayStatistics playStatistics)
        {
            return playStatistics.Rushes.Any() || playStatistics.Pass != null
                   || (playStatistics.FieldGoal != null && playStatistics.FieldGoal.PlayType != PlayType.Try);
        }

        internal static int GetYardsAdvancedPerPlay(PlayStatistics playStatistics)
        {
            int yards = 0;

            if (playStatistics.Rushes.Any())
            {
                yards += playStatistics.Rushes.Sum(x => x.Distance);
            }

            if (playStatistics.Pass != null)
            {
                yards += playStatistics.Pass.Distance;
            }

            // Penalties against the other team add yards and penalties against this team subtract
            // them. For example, a 10-yard rush with a 5-yard opponent penalty and a 10-yard own
            // penalty gives 10 + 5 - 10 = 5.
            if (playStatistics.Penalties.Any())
            {
                // When the play lost possession, penalty yards are left out entirely.
                if (!playStatistics.PossessionLoss)
                {
                    yards += playStatistics.Penalties.Where(x => x.TeamId != playStatistics.TeamId)
                        .Sum(x => x.Yards);

                    yards -= playStatistics.Penalties.Where(x => x.TeamId == playStatistics.TeamId)
                        .Sum(x => x.Yards);
                }
            }

            return yards;
        }
    }
}
