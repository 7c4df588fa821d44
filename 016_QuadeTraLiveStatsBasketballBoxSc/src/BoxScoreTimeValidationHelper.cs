/*
 * Produces two playing-time totals for checking a box score: the expected sum over all on-court
 * players, derived from period lengths, and the sum recorded across one team's player entries.
 */
namespace QuadeTra.LiveStats.Basketball.BoxScore;

using System;
using System.Linq;

using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;

public static class BoxScoreTimeValidationHelper
{
    /// <summary>
    /// Five players are on court per period, so two 10-minute periods total 20 minutes and give 100
    /// expected minutes; an empty array gives zero.
    /// </summary>
    public static TimeSpan GetExpectedPlayersPlayingTimeSum(PeriodInfoModel[] periods)
    {
        // within one period there are 5 players playing at any time
        return TimeSpan.FromTicks(periods
            .Aggregate(TimeSpan.Zero, (current, period) => current.Add(period.Length))
            .Ticks * 5);
    }

    public static TimeSpan GetPlayersTimePlayingSum(BoxScore boxScore, TeamIdDto teamId)
    {
        return boxScore.GetTeamEntry(teamId).GetAllPlayersBoxScoreEntries()
            .Aggregate(TimeSpan.Zero, (current, entry) => current.Add(entry.PlayingTime));
    }
}
