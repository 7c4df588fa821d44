/*
 * Works out, for one fixture, how many head coach challenges each team took in each period and how
 * many it has left. It starts both teams at the per-team maximum from the fixture's ruleset. It
 * then walks the periods in order, subtracting each period's challenges from a running total that
 * carries into later periods. The result is lazy: the ruleset, the action log and the game state
 * are read only when the sequence is first enumerated, and again on each new enumeration.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services.Models;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Services;

public sealed class HeadCoachChallengeCountingService(
    IActionLogAggregator actionLogAggregator,
    IGameStateAggregator gameStateAggregator,
    global::QuadeTra.LiveStats.Basketball.Rulesets.Services.IGameRulesetProvider gameRulesetProvider,
    IGameDetailsProvider gameDetailsProvider)
    : IHeadCoachChallengeCountingService
{
    private readonly IActionLogAggregator _actionLogAggregator = actionLogAggregator;

    private readonly IGameStateAggregator _gameStateAggregator = gameStateAggregator;

    private readonly global::QuadeTra.LiveStats.Basketball.Rulesets.Services.IGameRulesetProvider _gameRulesetProvider = gameRulesetProvider;

    private readonly IGameDetailsProvider _gameDetailsProvider = gameDetailsProvider;

    public IEnumerable<HeadCoachChallengePeriodInfo> GetChallengesPerPeriod(string fixtureId)
    {
        var rules = _gameRulesetProvider.GetGameRuleset(fixtureId);
        var generalGameInfo = _gameDetailsProvider.GetGeneralGameInfo(fixtureId);

        // Both teams start from the same ruleset maximum, which is resolved against the fixture's
        // general game info.
        int hccRemainingTeam1 = rules.HeadCoachChallenge.MaxHeadCoachChallengesPerTeam.Get<int>(generalGameInfo);
        int hccRemainingTeam2 = hccRemainingTeam1;

        var challenges = _actionLogAggregator.GetOrCreateActionLogValue(fixtureId).GetGameActions<HeadCoachChallengeModel>().ToArray();
        var challengesByPeriod = challenges.GroupBy(x => x.InGameTime.Period).ToDictionary(x => x.Key, x => x.ToArray());
        // Periods come from both the game state and the logged challenges, so a challenge in a
        // period the game state does not list still gets reported. Distinct and ascending order
        // keep the running totals chronological.
        var periods = _gameStateAggregator.GetAggregatedValue(fixtureId).AllPeriods.Select(x => x.Period)
            .Concat(challenges.Select(x => x.InGameTime.Period)).Distinct().OrderBy(x => x).ToArray();
        if (periods.Length == 0)
        {
            // With no periods and no challenges, one zero-taken row per team is still produced for
            // period 1, showing the full allowance.
            periods = [new Period(1, false)];
        }
        foreach (var period in periods)
        {
            // A period with no challenges leaves the array null, so both counts fall back to 0.
            challengesByPeriod.TryGetValue(period, out var challengesInPeriod);
            var takenThisPeriodTeam1 = challengesInPeriod?.Count(hcc => hcc.TeamId == TeamIdDto.Team1) ?? 0;
            var takenThisPeriodTeam2 = challengesInPeriod?.Count(hcc => hcc.TeamId == TeamIdDto.Team2) ?? 0;
            // The running totals are not clamped here. With a maximum of 2, one taken in period 1
            // and two in period 2, team 1 goes 2 → 1 → -1. The -1 is reported as 0 and stays in
            // the total, so later periods also show 0.
            hccRemainingTeam1 -= takenThisPeriodTeam1;
            hccRemainingTeam2 -= takenThisPeriodTeam2;
            yield return CreateHeadCoachChallengePeriodInfo(period, TeamIdDto.Team1, takenThisPeriodTeam1, hccRemainingTeam1);
            yield return CreateHeadCoachChallengePeriodInfo(period, TeamIdDto.Team2, takenThisPeriodTeam2, hccRemainingTeam2);
        }
    }

    /// <summary>
    /// Clamps only the reported value at 0; the taken count is passed through unchanged.
    /// </summary>
    private static HeadCoachChallengePeriodInfo CreateHeadCoachChallengePeriodInfo(
        Period period, TeamIdDto teamId, int taken, int remaining) => new()
    {
        Period = period,
        TeamId = teamId,
        Taken = taken,
        Remaining = remaining >= 0 ? remaining : 0
    };
}
