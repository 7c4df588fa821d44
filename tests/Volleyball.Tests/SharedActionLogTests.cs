/*
 * Checks the shared action log and the scoreboard that SharedActionAggregator builds from a
 * recorded set, plus the challenge bookkeeping on PointAction. Each test records rallies and
 * commands through _set, then opens a container, resolves the aggregator and reads the fixture's
 * shared value. The class joins the GameRuleset collection, so it never runs alongside other tests
 * of that collection.
 */
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators;
using Xunit;

namespace Volleyball.Tests;

[Collection(nameof(GameRuleset))]
public class SharedActionLogTests
{
    private readonly RecordedSet _set = new();

    [Fact]
    public void The_point_of_a_closed_rally_is_found_by_the_rally_id()
    {
        var rallyId = _set.Rally(TeamId.TeamOne, 11, TeamId.TeamTwo);

        // The empty callback adds no registrations of its own before the container is opened.
        var log = _set.Open(_ => { }).Resolve<SharedActionAggregator>().GetSharedValue(ScoresheetFixture.FixtureId).ActionLog;

        var point = log.GetPointByRallyId(rallyId);
        Assert.NotNull(point);
        // Assert.Same requires the lookup by rally id to return the very object the rally action
        // holds, not an equal copy.
        Assert.Same(log.GetGameAction<RallyAction>(rallyId).Point, point);
        Assert.Equal(TeamId.TeamTwo, point.WinnerTeamId);
    }

    private (int, TeamId)[] EndedSetsAfterForfeit()
    {
        // The match is ended by forfeit before the aggregator is opened, so the scoreboard
        // includes the sets that ending records.
        _set.Game.Send(r => new EndMatchCommandHandler(r), new EndMatchCommand { Reason = ReasonOfEnding.Forfeit });
        var scoreboard = _set.Open(_ => { }).Resolve<SharedActionAggregator>().GetSharedValue(ScoresheetFixture.FixtureId).GameScore.Scoreboard;
        return scoreboard.EndedGamesets.Select(x => (x.GamesetNumber, x.WinnerTeamId)).ToArray();
    }

    [Fact]
    public void A_forfeited_match_records_the_extra_set_under_the_next_number()
    {
        _set.Rally(TeamId.TeamOne, 11, TeamId.TeamOne);

        // With one rally in set 1, the forfeit is expected to end set 1 and also record a set
        // numbered 2.
        Assert.Equal([1, 2], EndedSetsAfterForfeit().Select(x => x.Item1));
    }

    [Fact]
    public void A_forfeited_match_gives_the_current_set_to_the_winner()
    {
        _set.Rally(TeamId.TeamOne, 11, TeamId.TeamTwo);
        _set.Game.Send(r => new EndGamesetCommandHandler(r), new EndGamesetCommand { Winner = TeamId.TeamTwo });
        _set.Game.Send(r => new ConfirmGamesetCommandHandler(r), new ConfirmGamesetCommand());
        _set.Game.Send(r => new InitializeNextGamesetCommandHandler(r), new InitializeNextGamesetCommand());
        _set.Game.Send(r => new StartGamesetCommandHandler(r), new StartGamesetCommand());

        // Set 1 is ended by command for team two and set 2 is started. The forfeit then records
        // set 2 for team two and adds set 3 for team one.
        Assert.Equal([(1, TeamId.TeamTwo), (2, TeamId.TeamTwo), (3, TeamId.TeamOne)], EndedSetsAfterForfeit());
    }

    [Fact]
    public void A_challenge_added_after_another_was_deleted_decides_the_awarded_team()
    {
        var point = new PointAction(Guid.NewGuid(), DateTime.UtcNow, 1, Guid.NewGuid()) { WinnerTeamId = TeamId.TeamOne };
        var firstChallengeId = Guid.NewGuid();
        point.ModifiedByActions.Add(firstChallengeId, PointModification.TeamTwo);
        point.ModifiedByActions.Add(Guid.NewGuid(), PointModification.TeamOne);
        // Removing the first entry leaves only the team one modification in the map.
        point.ModifiedByActions.Remove(firstChallengeId);

        // The entry added last is expected to decide AwardedTo, the same rule the Point aggregate
        // test checks.
        point.ModifiedByActions.Add(Guid.NewGuid(), PointModification.TeamTwo);

        Assert.Equal(TeamId.TeamTwo, point.AwardedTo);
    }
}
