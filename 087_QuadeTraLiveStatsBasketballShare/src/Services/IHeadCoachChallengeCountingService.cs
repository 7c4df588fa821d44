/*
 * Gives per-period head coach challenge information for the fixture with the given id.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services.Models;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Services;

public interface IHeadCoachChallengeCountingService
{
    IEnumerable<HeadCoachChallengePeriodInfo> GetChallengesPerPeriod(string fixtureId);
}
