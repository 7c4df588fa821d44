/*
 * Feeds hand-built match events through an in-memory subscriber into the aggregators that the live
 * stream aggregator depends on, then reads the resulting action messages. Publishing is switched
 * off by a stub. Warehouse connections are either null, where only message reading is exercised,
 * or proxies that return defaults, to check that a post-game submit gives up. The last tests
 * deserialize pre-match JSON with tolerant enum handling and translate it into the local setup.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.DataWarehouse;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation;
using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.Publish.Interfaces;
using QuadeTra.LiveStats.Publish.Models;
using Xunit;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;
using GameTime = QuadeTra.LiveStats.Football.Domain.Events.GameTime;
using Phase = QuadeTra.LiveStats.Football.Domain.Events.Phases.Phase;
using LocalPosition = QuadeTra.LiveStats.Football.LocalStorage.PreGameData.PlayingPosition;

namespace Football.Tests;

/// <summary>
/// The data warehouse jobs: the live stream (023) built from recorded match events by the
/// aggregators the program registers, and the pre-match fixture (128) translated for the local game.
/// </summary>
public class DataWarehouseTests
{
    /// <summary>
    /// Every event and every aggregator call uses this fixture id.
    /// </summary>
    private const string Fixture = "F1";

    /// <summary>
    /// One instance serves both publish interfaces: the state reports zero and false flags, start
    /// and stop do nothing, and the event accessors discard handlers so nothing is ever raised.
    /// </summary>
    private sealed class PublishOff : IPublishStateHandler, ILiveStreamPublishStateService
    {
        public IPublishState GetPublishState(string fixtureId, PublishType publishType) => new PublishState(TimeSpan.Zero, false, false, false);
        public void StartPublishScheduler(string fixtureId, PublishType publishType) { }
        public void StopPublish(string fixtureId, PublishType publishType) { }
        public void StartAllPublishSchedulers(string fixtureId) { }
        public void StopAllPublishes(string fixtureId) { }
        public event EventHandler<PublishErrorEventArgs>? PublishErrorOccurred { add { } remove { } }
        public event EventHandler<PublishableStatusEventArgs>? PublishableStatusChanged { add { } remove { } }
        public event EventHandler<LiveStreamPublishStateEventArgs>? LiveStreamPublishStarted { add { } remove { } }
        public event EventHandler<LiveStreamPublishStateEventArgs>? LiveStreamPublishStopped { add { } remove { } }
    }

    private static ActionMessage[] LiveStreamOf(params Event[] events)
    {
        foreach (var e in events)
        {
            // The events are built without a fixture id, so it is stamped here before the
            // subscriber sees them.
            e.FixtureId = Fixture;
        }

        var subscriber = new InMemoryEventStreamSubscriber(events);
        var log = new ActionLogAggregator(subscriber);
        var phases = new PhaseAggregator(subscriber);
        var publish = new PublishOff();
        // The connection, client factory and status repository are null because these tests only
        // read messages; the same subscriber feeds every aggregator.
        var liveStream = new LiveStreamAggregator(subscriber, null!, null!, null!, log, phases,
            new ScoreCalculator(new PlayByPlayCalculator(log), phases), new PlayersOnPitchAggregator(subscriber),
            new GameSetupAggregator(subscriber), publish, publish);
        // All aggregators exist before Bootstrap is called for the fixture.
        subscriber.Bootstrap(Fixture);
        // Starting from sequence id 1 returns every message, including repeats of the same action
        // after later changes.
        return liveStream.GetActionMessagesFromSequenceId(Fixture, 1).Cast<ActionMessage>().ToArray();
    }

    /// <summary>Test helper: an interface whose calls do nothing and return defaults.</summary>
    public class Nothing : System.Reflection.DispatchProxy
    {
        /// <summary>
        /// Value-type returns get their default (false for bool, zero for numbers) and everything
        /// else gets null, so a client asked whether it is authenticated answers false.
        /// </summary>
        protected override object? Invoke(System.Reflection.MethodInfo? method, object?[]? args) =>
            method!.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;

        /// <summary>
        /// DispatchProxy.Create only accepts an interface for T.
        /// </summary>
        public static T Of<T>() => Create<T, Nothing>();
    }

    /// <summary>Test helper: clients that never authenticate, as when the warehouse cannot be reached.</summary>
    private sealed class UnauthenticatedClients : ILiveStreamClientFactory
    {
        /// <summary>
        /// Every client created is a do-nothing proxy, whatever the connection or fixture.
        /// </summary>
        public ILiveStreamClient CreateClient(ILiveStreamConnection connection, string fixtureId) => Nothing.Of<ILiveStreamClient>();
    }

    private static GoalAddedEvent GoalAgainstTeamOne() =>
        new() { GameActionId = 1, GameTime = new GameTime(new Phase(1, PhaseType.Regular), TimeSpan.FromMinutes(12)), GoalForTeam = TeamId.TeamOne };

    [Fact]
    public void A_recorded_goal_goes_to_the_live_stream_as_a_shot_and_its_linked_goal()
    {
        var messages = LiveStreamOf(GoalAgainstTeamOne(),
            new GoalAllocatedToPlayerEvent { GameActionId = 1, ScorerTeamId = TeamId.TeamTwo, ScorerPlayerId = 9 });

        // Every change goes out again under the action's number, so the scorer comes as an update.
        Assert.Equal(new[] { ActionType.Shot, ActionType.Goal, ActionType.Shot, ActionType.Goal }, messages.Select(m => m.ActionType));
        var goal = messages[3];
        // The goal's parent is the first shot message. It carries team 2 and player 9, and the
        // score as strings reads "0" to "1".
        Assert.Equal((messages[0].Id, 2, 9, "0", "1"), (goal.ParentMessageId, goal.TeamNumber!.Value, goal.PlayerId!.Value, goal.TeamOneScore, goal.TeamTwoScore));
        // Twelve minutes of game time is rendered as "12:00:00".
        Assert.Equal("12:00:00", goal.Clock);
        // The serialized names are checked as they go out: "goal" in lower case and "REGULAR" in
        // upper case.
        var json = JsonConvert.SerializeObject(goal, new StringEnumConverter());
        Assert.Contains("\"actionType\":\"goal\"", json);
        Assert.Contains("\"periodType\":\"REGULAR\"", json);
    }

    [Fact]
    public void A_post_game_submit_that_never_authenticates_fails_instead_of_waiting_forever()
    {
        // An empty stream, because only the submit's behaviour is under test.
        var subscriber = new InMemoryEventStreamSubscriber([]);
        var log = new ActionLogAggregator(subscriber);
        var phases = new PhaseAggregator(subscriber);
        var publish = new PublishOff();
        // Every warehouse dependency here is a default-returning proxy or a client factory whose
        // clients never authenticate.
        var liveStream = new LiveStreamAggregator(subscriber, Nothing.Of<ILiveStreamConnection>(), new UnauthenticatedClients(), Nothing.Of<ILiveStreamPublishStatusRepository>(),
            log, phases, new ScoreCalculator(new PlayByPlayCalculator(log), phases), new PlayersOnPitchAggregator(subscriber), new GameSetupAggregator(subscriber), publish, publish);

        // Run on the thread pool so a hang can be bounded by the race below.
        var submit = Task.Run(() => liveStream.SubmitPostGameEdits(Fixture));

        // WhenAny returns the submit task only if it completes within 30 seconds; otherwise the
        // delay wins and the assertion fails.
        Assert.Same(submit, Task.WhenAny(submit, Task.Delay(TimeSpan.FromSeconds(30))).Result);
        // A faulted task wraps its error in an AggregateException, so the TimeoutException is its
        // inner exception.
        Assert.IsType<TimeoutException>(submit.Exception!.InnerException);
    }

    [Fact]
    public void An_own_goal_keeps_no_shot()
    {
        var messages = LiveStreamOf(GoalAgainstTeamOne(),
            new GoalAllocatedToPlayerEvent { GameActionId = 1, ScorerTeamId = TeamId.TeamOne, ScorerPlayerId = 4 });

        // Keeps the last message per action id, which is each action's final state.
        var last = messages.GroupBy(m => m.Id).Select(g => g.Last()).ToArray();
        // With the scorer on the goal's own team, the shot sent earlier is marked deleted.
        Assert.NotNull(last.Single(m => m.ActionType == ActionType.Shot).DeletedUtc);
        var goal = last.Single(m => m.ActionType == ActionType.Goal);
        // The goal becomes an own goal for team 1 with no parent message, because its shot is
        // gone.
        Assert.Equal((ActionSubtype.OwnGoal, 1, 0), (goal.SubType, goal.TeamNumber!.Value, goal.ParentMessageId));
    }

    [Theory]
    [InlineData(VarOutcome.ActionStands, ActionSubtype.None)]
    [InlineData(VarOutcome.ActionOverturned, ActionSubtype.TakenVarOverturned)]
    public void A_reviewed_shootout_kick_is_marked_overturned_only_when_the_edited_review_overturns_it(VarOutcome outcome, ActionSubtype expected)
    {
        // Shootout kicks carry zero time in the shootout phase; the VAR uses the same time.
        var kickTime = new GameTime(new Phase(1, PhaseType.Shootout), TimeSpan.Zero);
        // The kick (action 1) is scored, and then a VAR (action 2) is linked to it, given an
        // outcome and finally edited with the same outcome.
        var messages = LiveStreamOf(
            new PenaltyShootoutAddedEvent { GameActionId = 1, GameTime = kickTime, TeamId = TeamId.TeamOne, PlayerId = 9 },
            new PenaltyShootoutOutcomeAssignedEvent { GameActionId = 1, Outcome = PenaltyOutcome.Goal },
            new VarAddedEvent { GameActionId = 2, GameTime = kickTime },
            new VarAssignedEvent2 { GameActionId = 2, ActionUnderReviewId = 1 },
            new VarOutcomeAssignedEvent2 { GameActionId = 2, Outcome = outcome },
            new VarEditedEvent { GameActionId = 2, ActionUnderReviewId = 1, Outcome = outcome });

        // The kick's last message reflects the review: no subtype when the action stands,
        // TakenVarOverturned when it is overturned.
        Assert.Equal(expected, messages.Last(m => m.ActionType == ActionType.ShootoutKick).SubType);
    }

    [Fact]
    public void A_pre_match_fixture_becomes_the_local_setup_with_its_captain_and_current_positions()
    {
        // Team 2 comes first in the JSON but "Home" is expected as team one, so teams are placed
        // by teamNumber. The expected player order follows shirts 1, 4, 8 rather than the JSON
        // order.
        const string json = """
        {"matchInformation":{"match":{"matchId":7,"externalId":""},
         "teams":{"teams":[
          {"teamNumber":2,"details":{"teamName":"Away"},"players":[{"personId":5,"shirtNumber":"9","playingPosition":"CENTER_FORWARD"}]},
          {"teamNumber":1,"details":{"teamName":"Home","isHomeCompetitor":true},
           "players":[{"personId":3,"shirtNumber":"4","playingPosition":"LEFT_HALF"},{"personId":1,"shirtNumber":"1","playingPosition":"GOALKEEPER"},
                      {"personId":8,"shirtNumber":"8","playingPosition":"NO_SUCH_POSITION"}],
           "staff":[{"personId":3,"staffType":"TEAM_CAPTAIN"},{"personId":20,"staffType":"COACH","familyName":"Boss"}]}]}}}
        """;
        // The tolerant enum converter lets an unknown position such as "NO_SUCH_POSITION"
        // deserialize instead of throwing.
        var fixture = JsonConvert.DeserializeObject<Fixture>(json, new TolerantStringEnumConverter(), new BooleanJsonConverter())!;

        var setup = fixture.Translate();

        Assert.Equal("Home", setup.TeamOne.Name.Local);
        // An empty external id translates to null.
        Assert.Null(setup.Match.MatchId.ExternalId);
        // GOALKEEPER → GoalKeeper, LEFT_HALF → LeftWingBack, and the unknown value → null.
        Assert.Equal(new LocalPosition?[] { LocalPosition.GoalKeeper, LocalPosition.LeftWingBack, null }, setup.TeamOne.Players.Select(p => p.PlayingPosition));
        // The TEAM_CAPTAIN staff entry with personId 3 marks player 3 as captain.
        Assert.Equal(new[] { 3 }, setup.TeamOne.Players.Where(p => p.IsCaptain == true).Select(p => p.PersonId.Id!.Value));
        // Only the coach remains among the members; the captain entry is not kept as a staff
        // member.
        Assert.Equal("Boss", Assert.Single(setup.TeamOne.Members).Surname.Local);
        // CENTER_FORWARD on the away team → Striker.
        Assert.Equal(LocalPosition.Striker, Assert.Single(setup.TeamTwo.Players).PlayingPosition);
    }

    [Fact]
    public void A_pre_match_team_without_details_keeps_its_players()
    {
        const string json = """
        {"matchInformation":{"teams":{"teams":[{"teamNumber":2,"players":[{"personId":5,"shirtNumber":"9"}]}]}}}
        """;
        var fixture = JsonConvert.DeserializeObject<Fixture>(json, new TolerantStringEnumConverter(), new BooleanJsonConverter())!;

        var setup = fixture.Translate();

        // A team with no details still translates, and its player keeps person id 5.
        Assert.Equal(5, Assert.Single(setup.TeamTwo.Players).PersonId.Id);
    }
}
