/*
 * Checks the live-stream feed that LiveStreamAggregator builds from a recorded game, the JSON
 * shape of two feed contracts, and fixture translation without a setup section. Aggregator opens a
 * container from _set and registers RecordedSet.Nothing.Of instances for the connection, the
 * publish status, the local game repositories and, unless one is passed in, the client factory. It
 * resolves the aggregator as a single instance. FeedMessages reads the feed from sequence id 1 and
 * keeps only the ActionMessage entries. Each test records its commands through _set.Game before
 * building the aggregator.
 */
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.CourtSwitch;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CourtSwitch;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Gamesets;
using QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;
using Xunit;
using LocalGame = QuadeTra.eScoresheet.Volleyball.LocalStorage.LocalGame;
using StatsEngine = QuadeTra.eScoresheet.Volleyball.StatsEngine;

namespace Volleyball.Tests;

[Collection(nameof(GameRuleset))]
public class StatsEngineTests
{
    private readonly RecordedSet _set = new();

    private LiveStreamAggregator Aggregator(ILiveStreamClientFactory clients = null)
    {
        var container = _set.Open(b =>
        {
            b.RegisterInstance(RecordedSet.Nothing.Of<ILiveStreamConnection>());
            b.RegisterInstance(clients ?? RecordedSet.Nothing.Of<ILiveStreamClientFactory>());
            b.RegisterInstance(RecordedSet.Nothing.Of<ILiveStreamPublishStatusRepository<LiveStreamPublishStatus>>());
            b.RegisterInstance(RecordedSet.Nothing.Of<ILocalGameRepository<LocalGame>>());
            // AsImplementedInterfaces with SingleInstance makes any service resolved through the
            // aggregator's interfaces get this same instance.
            b.RegisterType<LiveStreamAggregator>().AsSelf().AsImplementedInterfaces().SingleInstance();
        }, c => c.Resolve<LiveStreamAggregator>());
        return container.Resolve<LiveStreamAggregator>();
    }

    private ActionMessage[] FeedMessages() =>
        Aggregator().GetActionMessagesFromSequenceId(ScoresheetFixture.FixtureId, 1).OfType<ActionMessage>().ToArray();

    /// <summary>Test helper: clients that never authenticate, as when the warehouse cannot be reached.</summary>
    private class UnauthenticatedClients : ILiveStreamClientFactory
    {
        public ILiveStreamClient CreateClient(ILiveStreamConnection connection, string fixtureId) => RecordedSet.Nothing.Of<ILiveStreamClient>();
    }

    /// <summary>
    /// The caller and outcome are set before the protest is confirmed, and the protest's id is
    /// returned.
    /// </summary>
    private Guid ReversedProtest(Guid rally)
    {
        var protest = _set.Game.Send(r => new AddProtestCommandHandler(r), new AddProtestCommand { ProtestedActionId = rally })
            .OfType<ProtestAddedEvent>().Single().AggregateId;
        _set.Game.Send(r => new SetProtestCallerCommandHandler(r), new SetProtestCallerCommand { ProtestId = protest, ProtestCallerId = TeamId.TeamTwo });
        _set.Game.Send(r => new SetProtestOutcomeCommandHandler(r), new SetProtestOutcomeCommand { ProtestId = protest, ProtestOutcome = ProtestOutcome.ReverseDecision });
        _set.Game.Send(r => new ConfirmActionCommandHandler(r), new ConfirmActionCommand { ActionId = protest });
        return protest;
    }

    [Fact]
    public void The_feed_follows_the_recorded_rallies()
    {
        _set.Rally(TeamId.TeamOne, 11, TeamId.TeamOne);
        _set.Rally(TeamId.TeamOne, 12, TeamId.TeamTwo);

        // Keeping only subtype None leaves the plain serve and point messages, without any related
        // extras.
        var rallies = FeedMessages().Where(m => m.ActionType is ActionType.Serve or ActionType.Point && m.SubType == ActionSubtype.None)
            .Select(m => (m.ActionType, m.TeamNumber, m.Pno, m.TeamOneSetScore, m.TeamTwoSetScore));

        // Each serve carries the set score before its rally and each point the score after it, so
        // the two rallies read 0-0, 1-0, 1-0, 1-1.
        Assert.Equal([
            (ActionType.Serve, 1, 1, "0", "0"), (ActionType.Point, 1, null, "1", "0"),
            (ActionType.Serve, 1, 2, "1", "0"), (ActionType.Point, 2, null, "1", "1")], rallies);
    }

    [Fact]
    public void A_reversed_protest_resends_the_point_for_the_other_team()
    {
        ReversedProtest(_set.Rally(TeamId.TeamOne, 11, TeamId.TeamOne));

        var points = FeedMessages().Where(m => m.ActionType == ActionType.Point).Select(m => (m.TeamNumber, m.TeamOneSetScore, m.TeamTwoSetScore));

        // The point first goes out for team one at 1-0. The reversed protest then sends it again
        // for team two, with the score recounted to 0-1.
        Assert.Equal([(1, "1", "0"), (2, "0", "1")], points);
    }

    [Fact]
    public void A_court_switch_is_published_after_the_point_it_follows()
    {
        _set.Rally(TeamId.TeamOne, 11, TeamId.TeamTwo);
        _set.Game.Send(r => new AddCourtSwitchCommandHandler(r), new AddCourtSwitchCommand { CurrentTeamOnLeft = TeamId.TeamOne });

        var last = FeedMessages().TakeLast(2).Select(m => (m.ActionType, m.SubType));

        // The court switch must be the very last message, directly after the point it follows.
        Assert.Equal([(ActionType.Point, ActionSubtype.None), (ActionType.Court, ActionSubtype.Switch)], last);
    }

    [Fact]
    public void A_court_switch_after_a_reversing_challenge_is_published_under_the_point_it_corrects()
    {
        var rally = _set.Rally(TeamId.TeamOne, 11, TeamId.TeamOne);
        var challenge = _set.Game.Send(r => new AddChallengeCommandHandler(r), new AddChallengeCommand { ChallengedActionId = rally })
            .OfType<ChallengeAddedEvent>().Single().AggregateId;
        _set.Game.Send(r => new EditChallengeCommandHandler(r), new EditChallengeCommand { ActionId = challenge, Challenge = new ChallengeContainer
            { Caller = ChallengeCaller.TeamTwo, Reason = ChallengeReason.BallInOut, Outcome = ChallengeOutcome.Successful, PointOutcome = ChallengePointOutcome.ReverseDecision } });
        _set.Game.Send(r => new ConfirmActionCommandHandler(r), new ConfirmActionCommand { ActionId = challenge });
        _set.Game.Send(r => new AddCourtSwitchCommandHandler(r), new AddCourtSwitchCommand { CurrentTeamOnLeft = TeamId.TeamOne });

        // The challenge reverses the point to team two, so the point message just before the
        // switch must carry team 2.
        var last = FeedMessages().TakeLast(2).Select(m => (m.ActionType, m.SubType, m.TeamNumber));

        // The court switch message carries no team number.
        Assert.Equal([(ActionType.Point, ActionSubtype.None, 2), (ActionType.Court, ActionSubtype.Switch, null)], last);
    }

    [Fact]
    public void A_forfeited_set_is_lost_by_the_other_team_with_the_forfeit_qualifier()
    {
        _set.Rally(TeamId.TeamOne, 11, TeamId.TeamOne);
        _set.Game.Send(r => new EndGamesetCommandHandler(r), new EndGamesetCommand { Winner = TeamId.TeamTwo, Reason = ReasonOfEnding.Forfeit });
        _set.Game.Send(r => new ConfirmGamesetCommandHandler(r), new ConfirmGamesetCommand());

        // Single requires exactly one team-lose message for the forfeited set.
        var lose = Assert.Single(FeedMessages(), m => m.ActionType == ActionType.Team && m.SubType == ActionSubtype.Lose);

        // Team two was named the winner, so team 1 is the one that loses.
        Assert.Equal(1, lose.TeamNumber);
        // Each qualifier is written as its name, or as name=value when it has a value, so the
        // whole list compares as plain strings.
        Assert.Equal(["Forfeit", "TeamSetScore=1", "OppTeamSetScore=21"], lose.Qualifiers.Select(q => q.Value == null ? $"{q.Name}" : $"{q.Name}={q.Value}"));
    }

    [Fact]
    public void A_post_game_submit_that_never_authenticates_fails_instead_of_waiting_forever()
    {
        // Clients from this factory never authenticate, so the submit cannot go through.
        var aggregator = Aggregator(new UnauthenticatedClients());

        // Task.Run keeps the test thread free, so a submit that hangs shows up as a task that is
        // still running.
        var submit = Task.Run(() => aggregator.SubmitPostGameEdits(ScoresheetFixture.FixtureId));

        // If the 30-second delay finishes first, the submit was still waiting and this assert
        // fails.
        Assert.Same(submit, Task.WhenAny(submit, Task.Delay(TimeSpan.FromSeconds(30))).Result);
        // The failure must be a TimeoutException, read as the inner exception of the faulted task.
        Assert.IsType<TimeoutException>(submit.Exception!.InnerException);
    }

    [Fact]
    public void Player_flags_go_out_as_strings_and_false_ones_are_left_out()
    {
        // IsOnCourt goes out under the name "active", and both true flags are written as the
        // string "true".
        var json = Newtonsoft.Json.JsonConvert.SerializeObject(new Player { IsStarter = true, IsCaptain = false, IsOnCourt = true });

        Assert.Contains("\"starter\":\"true\"", json);
        Assert.Contains("\"active\":\"true\"", json);
        // The captain flag is false, so its key must not appear at all.
        Assert.DoesNotContain("captain", json);
    }

    [Fact]
    public void Team_officials_go_out_under_the_feed_names()
    {
        var json = Newtonsoft.Json.JsonConvert.SerializeObject(new TeamOfficial { PersonId = 5, FirstName = "Ann", FamilyName = "Lee" });

        Assert.Contains("\"personId\":5", json);
        Assert.Contains("\"familyName\":\"Lee\"", json);
    }

    [Fact]
    public void A_fixture_without_a_setup_section_is_translated_without_rules()
    {
        // A fixture with no setup section should give null Rules from both translators.
        var fixture = new StatsEngine.PreMatch.DataContracts.Fixture();

        Assert.Null(StatsEngine.PreMatchDataTranslator.Translate(fixture).Rules);
        Assert.Null(StatsEngine.PreMatch.PreMatchDataTranslator.Translate(fixture).Rules);
    }
}
