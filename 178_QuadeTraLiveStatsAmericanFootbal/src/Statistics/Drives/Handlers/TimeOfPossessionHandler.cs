/*
 * Splits the game clock among plays to give each play's time of possession, and separately credits
 * the receiving side of a kickoff drive. Clock values are time remaining, so possession is the
 * earlier reading minus the later one.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Handlers
{
    public static class TimeOfPossessionHandler
    {
        public static Dictionary<System.Guid, TimeOfPossession> GetDriveTimeOfPossessionPerPlay(
            IEnumerable<PlayStatistics> drivePlays,
            EndTime previousEndTime,
            int periodLength)
        {
            // Sorting by period ascending, then end time descending, puts the plays in game order
            // on a countdown clock.
            var orderedPlays = drivePlays
                .Where(x => x.EndTime.HasValue && x.Period != null)
                .OrderBy(x => x.Period.Number)
                .ThenByDescending(x => x.EndTime.Value)
                .ToArray();

            var possessionPerPlay = new Dictionary<System.Guid, TimeOfPossession>();
            // Without a previous end time, nothing is ever recorded and the dictionary stays
            // empty.
            var previousEndTimeOrNull = previousEndTime != null ? new EndTime(previousEndTime.Period, previousEndTime.Time) : null;
            foreach (var play in orderedPlays)
            {
                if (previousEndTimeOrNull != null)
                {
                    if (previousEndTimeOrNull.Period.Number != play.Period.Number)
                    {
                        // A new period restarts from its full length, so with 15-minute periods a
                        // play ending at 13:40 gets 1:20.
                        previousEndTimeOrNull = new EndTime(play.Period, System.TimeSpan.FromMinutes(periodLength));
                    }

                    var timeOfPossession = previousEndTimeOrNull.Time.Subtract(play.EndTime.Value);

                    // Each play's end becomes the starting point for the next play, and a repeated
                    // PlayId overwrites the earlier entry.
                    possessionPerPlay[play.PlayId] = new TimeOfPossession(play.TeamId, play.Period, timeOfPossession);
                    previousEndTimeOrNull = new EndTime(play.Period, play.EndTime.Value);
                }
            }

            return possessionPerPlay;
        }

        public static TimeOfPossession GetKickoffDriveTimeOfPossessionPerPlayOrDefault(
            PlayStatistics currentPlay,
            System.Guid? previousDriveId,
            EndTime previousEndTime,
            int periodLength)
        {
            if (!currentPlay.EndTime.HasValue)
            {
                return null;
            }

            // On the opening drive of regulation, possession runs from the full period length and
            // goes to the team opposite the play's TeamId.
            if (IsFirstDriveInGame(previousDriveId.HasValue, currentPlay.Period))
            {
                var timeOfPossessionOfFirstDrive = System.TimeSpan.FromMinutes(periodLength).Subtract(currentPlay.EndTime.Value);
                return new TimeOfPossession(currentPlay.TeamId.GetOppositeTeam(), currentPlay.Period, timeOfPossessionOfFirstDrive);
            }

            if (previousEndTime == null)
            {
                return null;
            }

            // In a different period, time is measured from that period's start. Otherwise it is
            // measured from the previous end, for example 9:10 minus 8:40 gives 0:30.
            var timeOfPossession = previousEndTime.Period != currentPlay.Period
                                       ? System.TimeSpan.FromMinutes(periodLength).Subtract(currentPlay.EndTime.Value)
                                       : previousEndTime.Time.Subtract(currentPlay.EndTime.Value);

            return new TimeOfPossession(currentPlay.TeamId.GetOppositeTeam(), currentPlay.Period, timeOfPossession);
        }

        private static bool IsFirstDriveInGame(bool hasPrecedingDrive, Domain.Shared.Period currentPeriod)
        {
            return currentPeriod.IsRegular() && currentPeriod.Number == 1 && !hasPrecedingDrive;
        }
    }
}
