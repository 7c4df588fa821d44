/*
 * Checks that retiming a substitution group in MatchValue asks for exactly one reorder of the
 * action log. The test builds a FIBA match with player 7 on each team and collects every
 * RaiseContainersShouldBeMoved argument. It records three groups with AddSubstitutions, the middle
 * one holding only a Team 2 half. EditSubstitutions then moves that group to 3:00 of period 2 and
 * gives it a Team 1 half, and the test expects a single move request.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Flagging;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Services;
using Xunit;
using Fiba = QuadeTra.LiveStats.Basketball.Rulesets.Defaults.Fiba;

namespace Basketball.Hubs.Tests;

public class SubstitutionEditTests
{
    /// <summary>
    /// Each period lasts ten minutes, and seconds is the game clock value; for example, Time(2,
    /// 180) is 3:00 of period 2.
    /// </summary>
    private static GameActionTimeInfoDto Time(int period, int seconds) => new()
    {
        Period = new PeriodInfoDto(period, TimeSpan.FromMinutes(10), false),
        GameTime = TimeSpan.FromSeconds(seconds),
        ActualTimeUtc = DateTime.UtcNow,
    };

    /// <summary>
    /// A single In entry for player 7, with a first value that differs per group, 1 to 4.
    /// </summary>
    private static PlayerSubstitutionDto[] Sub(int id) => [new PlayerSubstitutionDto(id, SubstitutionTypeDto.In, 7)];

    [Fact]
    public void Retiming_a_group_that_gains_a_team_1_half_moves_the_team_2_half()
    {
        var rulesets = Stand<IGameRulesetProvider>.Of((_, _) => new Fiba.LiveStatsRuleset());
        var flagger = Stand<IActionsFlagger>.Of((_, _) => new HashSet<int>());
        var moves = new List<ContainerReorderInfoModel>();
        var events = Stand<IMatchValueEvents>.Of((method, args) =>
        {
            if (method.Name == nameof(IMatchValueEvents.RaiseContainersShouldBeMoved))
            {
                moves.Add((ContainerReorderInfoModel)args[0]);
            }
            return null;
        });
        var match = new MatchValue(rulesets, null, flagger, Stand<IFoulTracker>.Of(), Stand<IHeadCoachChallengeCountingService>.Of())
        {
            Events = events,
        };
        foreach (var team in new[] { TeamIdDto.Team1, TeamIdDto.Team2 })
        {
            match.SetPlayers(team, [new PlayerInfoDtoV2 { Id = new Id { LiveStatsId = 7 }, ShirtNumber = "7", IsActive = true }]);
        }
        var group = Guid.NewGuid();
        // One empty list reused for every unused argument.
        long[] none = [];

        // A period 1 group heads the log; the edited group, team 2 only at 1:00 of period 2, is
        // moved to 3:00, where another group already stands, and gains a team 1 half.
        match.AddSubstitutions(Time(1, 60), Guid.NewGuid(), Sub(1), none, [], none);
        // The Team 2 half goes in the third argument, leaving the Team 1 argument empty.
        match.AddSubstitutions(Time(2, 60), group, [], none, Sub(2), none);
        match.AddSubstitutions(Time(2, 180), Guid.NewGuid(), Sub(3), none, [], none);

        // The group moves to 3:00 and Sub(4) in the first slot gives it a Team 1 half.
        match.EditSubstitutions(group, Time(2, 180), Sub(4), [], [], [], none, none);

        // Exactly one reorder request is expected for the edit: neither none, nor one for each
        // half.
        Assert.Single(moves);
    }
}
