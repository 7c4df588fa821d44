/*
 * Checks that MatchValue keeps the fouled player of a free-throw container in step with the
 * foul-on action of its foul. FoulWithFreeThrow builds a match with the FIBA ruleset and two
 * players per team. It records a Team 1 personal foul and one free throw for Team 2's player 7
 * tied to that foul, and collects every RaiseActionUpdated argument in updated. The tests then add
 * the foul-on action after the free throw, or edit it, and inspect the free-throw container.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services;
using Xunit;
using Fiba = QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

namespace Basketball.Hubs.Tests;

public class FoulOnFreeThrowTests
{
    /// <summary>
    /// The free throw and the foul-on action both refer back to FoulId as their foul.
    /// </summary>
    private const int FoulId = 10, FreeThrowId = 11, FoulOnId = 12;

    private static readonly GameActionTimeInfoDto Time = new()
    {
        Period = new PeriodInfoDto(1, TimeSpan.FromMinutes(10), false),
        GameTime = TimeSpan.FromSeconds(60),
        ActualTimeUtc = DateTime.UtcNow,
    };

    /// <summary>
    /// There is one list per test, because xUnit builds a new instance of the class for each test.
    /// </summary>
    private readonly List<ActionContainerViewModel> updated = new();

    // A Team 1 foul with a free throw for Team 2's player 7 already in the log.
    private MatchValue FoulWithFreeThrow()
    {
        // Every method returns a new FIBA ruleset, whatever it is asked.
        var rulesets = Stand<IGameRulesetProvider>.Of((_, _) => new Fiba.LiveStatsRuleset());
        // Every flagger call answers with an empty set.
        var flagger = Stand<IActionsFlagger>.Of((_, _) => new HashSet<int>());
        var events = Stand<IMatchValueEvents>.Of((method, args) =>
        {
            if (method.Name == nameof(IMatchValueEvents.RaiseActionUpdated))
            {
                updated.Add((ActionContainerViewModel)args[0]);
            }
            return null;
        });
        var match = new MatchValue(rulesets, null, flagger, Stand<IFoulTracker>.Of(), Stand<IHeadCoachChallengeCountingService>.Of())
        {
            Events = events,
        };
        foreach (var team in new[] { TeamIdDto.Team1, TeamIdDto.Team2 })
        {
            match.SetPlayers(team, new long[] { 7, 8 }.Select(id => new PlayerInfoDtoV2 { Id = new Id { LiveStatsId = id }, ShirtNumber = id.ToString(), IsActive = true }).ToArray());
        }
        match.AddFoul(FoulId, Time, TeamIdDto.Team1, ActionSubtypeDto.Personal, null, null, null);
        match.AddFreeThrow(FreeThrowId, FoulId, Time, 1, 1, TeamIdDto.Team2, 7, true, false, Guid.NewGuid());
        return match;
    }

    [Fact]
    public void A_fouled_player_added_after_the_free_throws_updates_their_container()
    {
        var match = FoulWithFreeThrow();

        match.AddFoulOn(FoulOnId, FoulId, 7);

        // Matches any updated container that is a free-throw container now naming player 7 as the
        // fouled player.
        Assert.Contains(updated, c => c is FreeThrowContainerViewModel { FoulOnPlayerId: 7 });
    }

    [Fact]
    public void Editing_the_fouled_player_updates_the_fouled_player_of_the_free_throws()
    {
        var match = FoulWithFreeThrow();
        match.AddFoulOn(FoulOnId, FoulId, 7);

        match.EditFoulOn(FoulOnId, 8);

        // Reads the stored container by the free throw's id rather than the update list, after the
        // fouled player changes from 7 to 8.
        Assert.Equal(8, ((FreeThrowContainerViewModel)match.FindGameActionContainer(FreeThrowId)).FoulOnPlayerId);
    }
}
