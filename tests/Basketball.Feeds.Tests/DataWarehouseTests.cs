/*
 * Tests the warehouse read-model aggregator, which turns game events into live-stream action
 * messages. Each test gets a fresh Game whose stream feeds both a game-state aggregator and the
 * warehouse aggregator; publishing is switched off through one stub that serves as state service,
 * client factory and status repository. The constructor bootstraps and tips off the game, the
 * tests publish field goals or removals, and Actions reads the messages back from sequence 1. A
 * separate aggregator, built with do-nothing proxies, checks that a post-game submit times out.
 * DataWarehouseMappingTests checks the mapping of foul subtypes to warehouse subtypes and
 * qualifiers.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Aggregators;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions;
using QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Xunit;

namespace Basketball.Feeds.Tests;

public class DataWarehouseTests
{
    /// <summary>Publishing stays off, so no live-stream client is launched and nothing is stored.</summary>
    private sealed class PublishingOff : ILiveStreamPublishStateService, ILiveStreamClientFactory, ILiveStreamPublishStatusRepository
    {
        /// <summary>
        /// The empty accessors drop every subscription, so neither publish event ever fires.
        /// </summary>
        public event EventHandler<LiveStreamPublishStateEventArgs>? LiveStreamPublishStarted { add { } remove { } }
        public event EventHandler<LiveStreamPublishStateEventArgs>? LiveStreamPublishStopped { add { } remove { } }
        /// <summary>
        /// Throws, so any attempt to launch a live-stream client fails at once.
        /// </summary>
        public ILiveStreamClient CreateClient(ILiveStreamConnection connection, string fixtureId) => throw new InvalidOperationException();
        public LiveStreamPublishStatus[] GetAll() => [];
        /// <summary>
        /// Returns null for every fixture, as if no publish status had been stored.
        /// </summary>
        public LiveStreamPublishStatus Get(string fixtureId) => null!;
        public void Store(LiveStreamPublishStatus liveStreamPublishStatus) { }
        public void Delete(string fixtureId) { }
    }

    /// <summary>Test helper: an interface whose calls do nothing and return defaults.</summary>
    public class Nothing : System.Reflection.DispatchProxy
    {
        /// <summary>
        /// For example, a bool or int return gives false or 0 through Activator.CreateInstance.
        /// Reference types, including Task, give null, and void also returns null.
        /// </summary>
        protected override object? Invoke(System.Reflection.MethodInfo? method, object?[]? args) =>
            method!.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;

        /// <summary>
        /// DispatchProxy.Create requires T to be an interface and Nothing to be a non-sealed class
        /// with a parameterless constructor.
        /// </summary>
        public static T Of<T>() => Create<T, Nothing>();
    }

    /// <summary>Test helper: clients that never authenticate, as when the warehouse cannot be reached.</summary>
    private sealed class UnauthenticatedClients : ILiveStreamClientFactory
    {
        public ILiveStreamClient CreateClient(ILiveStreamConnection connection, string fixtureId) => Nothing.Of<ILiveStreamClient>();
    }

    private readonly Game _game = new();
    private readonly MatchWarehouseReadModelAggregator _warehouse;

    public DataWarehouseTests()
    {
        // The returned aggregator is not kept; only its state aggregator is used, and it is passed
        // to the warehouse aggregator below.
        _game.CreateGameAggregator(out var state);
        var off = new PublishingOff();
        _warehouse = new MatchWarehouseReadModelAggregator(_game.Stream, new SocketConnection("127.0.0.1", 5522, TimeProvider.System), off, off,
            new FibaRuleset(), TimeSpan.FromSeconds(5), off, new Coverage(false), new EventV1BackwardsResolver(), state, TimeProvider.System);
        // Both aggregators are built on the stream before the fixture is bootstrapped and any
        // event is published, so they see the whole game from its first event.
        _game.Bootstrap();
        _game.SetUpAndTipOff();
    }

    /// <summary>
    /// Reads every message from sequence 1 onward and keeps only the action messages, dropping any
    /// others.
    /// </summary>
    private ActionMessage[] Actions() =>
        _warehouse.GetActionMessagesFromSequenceId(Game.FixtureId, 1).OfType<ActionMessage>().ToArray();

    [Fact]
    public void A_post_game_submit_that_never_authenticates_fails_instead_of_waiting_forever()
    {
        var off = new PublishingOff();
        // Every client comes from UnauthenticatedClients, and the span passed is 1 second instead
        // of 5. That gives the submit a short limit to exceed.
        var warehouse = new MatchWarehouseReadModelAggregator(_game.Stream, Nothing.Of<ILiveStreamConnection>(), new UnauthenticatedClients(), off,
            new FibaRuleset(), TimeSpan.FromSeconds(1), off, new Coverage(false), new EventV1BackwardsResolver(), Nothing.Of<QuadeTra.LiveStats.Basketball.SharedAggregators.States.IGameStateAggregator>(), TimeProvider.System);

        // Runs on the thread pool so the test can bound its wait rather than block on the submit.
        var submit = Task.Run(() => warehouse.SubmitPostGameEdits(Game.FixtureId));

        // Task.WhenAny returns the first task to finish, so this asserts that the submit ended
        // before the 30-second delay.
        Assert.Same(submit, Task.WhenAny(submit, Task.Delay(TimeSpan.FromSeconds(30))).Result);
        // Task.Exception is an AggregateException, so the TimeoutException is its inner exception.
        Assert.IsType<TimeoutException>(submit.Exception!.InnerException);
    }

    [Fact]
    public void A_recorded_field_goal_becomes_a_live_stream_action_with_the_new_score_in_the_warehouse_format()
    {
        // Team 1 makes a three (action 1), then Team 2 makes a two (action 2).
        _game.FieldGoal(1, TeamIdDto.Team1, ScoringPointsDto.Three);
        _game.FieldGoal(2, TeamIdDto.Team2, ScoringPointsDto.Two);

        var shot = Actions().Last(a => a.ActionType == ActionType.TwoPoints);
        // The two-pointer carries the running score 3 to 2 as strings, with team number 2.
        Assert.Equal(("3", "2", 2), (shot.Score1, shot.Score2, shot.TeamNumber));

        // StringEnumConverter writes enums by name; the warehouse format shows as "2pt", and
        // success is written as the number 1, not true.
        var json = JsonConvert.SerializeObject(shot, new StringEnumConverter());
        Assert.Contains("\"actionType\":\"2pt\"", json);
        Assert.Contains("\"success\":1", json);
    }

    [Fact]
    public void A_removed_field_goal_is_sent_again_as_deleted_and_later_actions_carry_the_score_without_it()
    {
        _game.FieldGoal(1, TeamIdDto.Team1, ScoringPointsDto.Three);
        _game.Publish(new GameActionRemovedEventDto { GameActionId = 1 });
        _game.FieldGoal(2, TeamIdDto.Team2, ScoringPointsDto.Two);

        // Two ThreePoints messages exist: the original shot and its re-send as deleted, which
        // carries DeletedUtc.
        var three = Actions().Where(a => a.ActionType == ActionType.ThreePoints).ToArray();
        Assert.Equal(2, three.Length);
        Assert.NotNull(three[1].DeletedUtc);
        var two = Actions().Single(a => a.ActionType == ActionType.TwoPoints);
        // The later two-pointer's score is 0 to 2, so the removed three no longer counts.
        Assert.Equal(("0", "2"), (two.Score1, two.Score2));
    }

    [Fact]
    public void A_removed_made_shot_is_sent_as_deleted_with_the_score_without_its_points()
    {
        _game.FieldGoal(1, TeamIdDto.Team1, ScoringPointsDto.Three);
        _game.Publish(new GameActionRemovedEventDto { GameActionId = 1 });

        // The deletion is the last three-point message, and its score already leaves out the
        // removed 3 points.
        var deletion = Actions().Last(a => a.ActionType == ActionType.ThreePoints);
        Assert.NotNull(deletion.DeletedUtc);
        Assert.Equal(("0", "0"), (deletion.Score1, deletion.Score2));
    }
}

public class DataWarehouseMappingTests
{
    /// <summary>
    /// Class B coach technical maps to an administrative technical with a coach qualifier, and
    /// shooting maps to personal with a shooting qualifier. Non-shooting maps to personal with no
    /// qualifier, and a jump-ball kick-ball maps to None with no qualifier.
    /// </summary>
    [Theory]
    [InlineData(ActionSubtypeDto.ClassBCoachTechnical, ActionSubtype.AdministrativeTechnical, ActionQualifier.CoachClassB)]
    [InlineData(ActionSubtypeDto.Shooting, ActionSubtype.Personal, ActionQualifier.Shooting)]
    [InlineData(ActionSubtypeDto.NonShooting, ActionSubtype.Personal, null)]
    [InlineData(ActionSubtypeDto.JumpBallSituationKickBall, ActionSubtype.None, null)]
    public void Foul_subtypes_map_to_a_warehouse_subtype_and_the_qualifier_that_keeps_the_detail(ActionSubtypeDto dto, ActionSubtype subtype, ActionQualifier? qualifier)
    {
        Assert.Equal(subtype, dto.ToDwhSubType());
        Assert.Equal(qualifier, dto.ToDwhQualifier());
    }
}
