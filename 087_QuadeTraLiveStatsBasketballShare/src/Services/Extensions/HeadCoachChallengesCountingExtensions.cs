/*
 * Counts one team's head coach challenges from per-period records. Attempted challenges are the
 * sum of Taken over all of that team's records. Remaining challenges come only from the team's
 * latest period record.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Services.Extensions;

using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using Models;

public static class HeadCoachChallengesCountingExtensions
{
    public static int GetTeamAttemptedChallenges(
        this IEnumerable<HeadCoachChallengePeriodInfo> periodInfo,
        TeamIdDto teamIdDto)
    {
        return periodInfo.Where(x => x.TeamId == teamIdDto).Sum(x => x.Taken);
    }

    public static int GetTeamRemainingChallenges(
        this IEnumerable<HeadCoachChallengePeriodInfo> periodInfo,
        TeamIdDto teamIdDto)
    {
        // For example, records for periods 1 and 3 with Remaining 2 and 1 give 1. No records give
        // 0. OrderBy is stable, so among records with the same period, the last one in input order
        // wins.
        return periodInfo.Where(x => x.TeamId == teamIdDto).OrderBy(x => x.Period).LastOrDefault()?.Remaining ?? 0;
    }
}
