/*
 * Integration tests for the basketball game server, checking that a command travels through the
 * bus, is handled by a game controller, is persisted and reaches a read model. A game host, a
 * command sender and a stream subscriber are wired to one in-memory bus and event store, and the
 * tests poll because delivery between them is asynchronous. Further tests cover how controller
 * mode and host membership react to a peer's announcements, send timeouts, the ordering rules of
 * the read model, name-based single-instance checks and the timing of feed connection states.
 */
using EventStreamSequenceException = QuadeTra.LiveStats.Aggregation.EventStreamSequenceException;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Setups;
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.Connection.Services;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.Communication;
using QuadeTra.LiveStats.GameServer.DataContracts;
using QuadeTra.LiveStats.GameServer.EventPublishing;
using QuadeTra.LiveStats.Infrastructure;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Messaging.ServiceBus.InMemory;
using QuadeTra.LiveStats.Models;
using Xunit;

namespace GameServer.Tests;

public class GameServerTests
{
    /// <summary>
    /// Error text the domain returns when a field goal is registered before the game has started.
    /// </summary>
    private const string FieldGoalBeforeTheGame = "Not in game state.";

    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own bus and store.
    /// </summary>
    private readonly IServiceBus bus = InMemoryServiceBusFactory.New().CreateServiceBus();
    private readonly InMemoryEventStore store = new();

    [Fact]
    public async Task Command_sent_to_the_game_host_is_handled_by_the_fixture_and_its_event_reaches_the_read_model()
    {
        // Every controller the host creates shares the test's store and bus, so its events can be
        // read back from the store.
        var factory = new GameControllerFactory(id => Basketball.Controller(id, store, bus));
        // The three durations are passed through unchanged.
        using var host = new GameHost("host-1", "eq", bus, new SubscriptionConfigurator(), factory, store, TimeProvider.System,
            TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1), TimeSpan.FromMilliseconds(300));
        // The host must be started before any command is sent, or nothing would answer it.
        host.Start();
        var subscriber = new EventStreamSubscriber(bus, "Live");
        // The aggregator is attached to the subscriber before the subscriber starts.
        var setup = new GameSetupAggregator(subscriber, new EventV1BackwardsResolver());
        subscriber.Start();
        var sender = new CommandSender(bus);
        // The sender has to be started with a connection id before SendAndWait is called.
        sender.Start("conn-1");

        // The game is started before the teams command, since game commands depend on a started
        // fixture.
        var started = await sender.SendAndWait(new StartGameCommandDto { FixtureId = "F1" });
        var result = await sender.SendAndWait(Basketball.Teams("Home", "Away"));

        Assert.True(started.WasSuccessful, started.ErrorMessage);
        Assert.True(result.WasSuccessful, result.ErrorMessage);
        // The read model is updated asynchronously, so the test polls for up to 200 × 50 ms, about
        // 10 seconds, until team two's details arrive.
        for (var i = 0; i < 200 && setup.GetAggregatedValue("F1").TeamTwo.Details == null; i++)
            await Task.Delay(50);
        Assert.Equal("Away", setup.GetAggregatedValue("F1").TeamTwo.Details?.Name);
        // The first persisted event of the fixture carries sequence number 1.
        Assert.Equal(1, store.Load("F1").First().SequenceNo);
        // A game started on a host with no known peer owner runs there as master.
        Assert.True(host.Controllers.Get("F1").GameController.IsMaster);
    }

    [Fact]
    public async Task A_game_a_peer_stopped_leaves_its_remote_games_and_starts_here_as_master()
    {
        var factory = new GameControllerFactory(id => Basketball.Controller(id, store, bus));
        using var host = new GameHost("host-2", "eq", bus, new SubscriptionConfigurator(), factory, store, TimeProvider.System,
            TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1), TimeSpan.FromMilliseconds(300));
        host.Start();
        // The same descriptor is reused in both announcements so that the stop message matches the
        // start message.
        var game = new GameDescriptorDto("F1");

        // What host-1 announces when it starts F1 and then stops it.
        bus.Publish(new GameHostMessageEnvelopeDto(new GameHostRunningDto { OriginHost = "host-1", OldGames = [], NewGames = [game] }));
        // The test waits up to about 5 seconds (100 × 50 ms) for the host to record F1 as a game
        // running remotely.
        for (var i = 0; i < 100 && !host.RemoteGames.Any(g => g.FixtureId == "F1"); i++)
            await Task.Delay(50);
        // An announcement that moves F1 from new games to old games stands for the peer stopping
        // it.
        bus.Publish(new GameHostMessageEnvelopeDto(new GameHostRunningDto { OriginHost = "host-1", OldGames = [game], NewGames = [] }));
        // The test waits until F1 has left the remote list, so the start below is not treated as a
        // game running elsewhere.
        for (var i = 0; i < 100 && host.RemoteGames.Any(g => g.FixtureId == "F1"); i++)
            await Task.Delay(50);
        var sender = new CommandSender(bus);
        sender.Start("conn-1");
        var started = await sender.SendAndWait(new StartGameCommandDto { FixtureId = "F1" });

        Assert.True(started.WasSuccessful, started.ErrorMessage);
        // Once the peer has released F1, starting it here makes this host's controller master.
        Assert.True(host.Controllers.Get("F1").GameController.IsMaster);
    }

    [Fact]
    public void Controller_turns_a_domain_error_into_a_failed_result_and_a_stopped_controller_refuses_commands()
    {
        var controller = Basketball.Controller("F1", store, bus);
        var fieldGoal = Basketball.For(new RegisterFieldGoalCommand
        {
            TeamId = TeamId.Team1, WasMade = true, ClockTime = new ClockTime(TimeSpan.FromMinutes(9), DateTime.UtcNow),
            Location = new CourtLocationInfo(20, 40, CourtArea.OutsideCenter, ScoringPoints.Three)
        });

        // Before Start, ProcessCommand throws instead of returning a failed result.
        Assert.Throws<InvalidOperationException>(() => controller.ProcessCommand(fieldGoal));
        controller.Start(ControllerMode.Master);
        // Once started, a command the domain rejects comes back as a failed result rather than as
        // an exception.
        var result = controller.ProcessCommand(fieldGoal);

        Assert.False(result.WasSuccessful);
        Assert.Equal(FieldGoalBeforeTheGame, result.ErrorMessage);
        // The rejected command persisted nothing for the fixture.
        Assert.Empty(store.Load("F1"));
    }

    [Fact]
    public async Task Command_with_no_game_host_times_out_with_a_failed_result()
    {
        // Both timeouts are 200 ms, so the test fails fast when no host answers.
        var sender = new CommandSender(bus, TimeSpan.FromMilliseconds(200), TimeSpan.FromMilliseconds(200));
        sender.Start("conn-1");

        var result = await sender.SendAndWait(Basketball.Teams("Home", "Away"));

        Assert.False(result.WasSuccessful);
        Assert.StartsWith("Command timed out", result.ErrorMessage);
    }

    /// <summary>
    /// Builds a comments event for fixture F1 with the given sequence number.
    /// </summary>
    private static CommentsUpdatedEventDto Comments(int sequenceNo, string comment) =>
        new() { FixtureId = "F1", SequenceNo = sequenceNo, Comments = [comment] };

    [Fact]
    public void Read_model_applies_events_in_sequence_drops_repeats_and_throws_on_a_gap()
    {
        var subscriber = new InMemoryEventStreamSubscriber();
        var setup = new GameSetupAggregator(subscriber, new EventV1BackwardsResolver());

        // Bootstrap loads sequences 1 and 2 as history, so live publishing goes on from 3.
        subscriber.Bootstrap("F1", [Comments(1, "a"), Comments(2, "b")]);
        subscriber.PublishEvent(Comments(3, "c"));
        // A second event with sequence 3 counts as a repeat and is dropped, so "repeat" never
        // replaces "c".
        subscriber.PublishEvent(Comments(3, "repeat"));

        var value = setup.GetAggregatedValue("F1");
        // Each comments event replaces the list rather than adding to it, so only the last applied
        // one, "c", remains.
        Assert.Equal(["c"], value.GameComments);
        Assert.Equal(3, value.LastEventSequenceNo);
        // Jumping from 3 to 5 skips 4, and the gap throws.
        Assert.Throws<EventStreamSequenceException>(() => subscriber.PublishEvent(Comments(5, "d")));
    }

    [Fact]
    public void Only_one_single_instance_checker_of_a_name_holds_it_until_disposed()
    {
        // A GUID suffix keeps the name unique, so parallel or repeated runs never contend for it.
        var name = "livestats-test-" + Guid.NewGuid();
        using var first = new SingleInstanceChecker(name);
        // The competing check runs on a pool thread with a 100 ms wait, so it is never made from
        // the thread that holds the name.
        bool OtherThreadGetsIt() => Task.Run(() =>
        {
            using var other = new SingleInstanceChecker(name);
            return other.IsTheOnlyInstance(TimeSpan.FromMilliseconds(100));
        }).Result;

        Assert.True(first.IsTheOnlyInstance());
        Assert.False(OtherThreadGetsIt());
        first.Dispose();
        // Disposing the first checker releases the name, and another thread can then take it.
        Assert.True(OtherThreadGetsIt());
    }

    [Fact]
    public void Single_instance_checker_takes_a_name_whose_holder_ended_without_releasing_it()
    {
        var name = "livestats-test-" + Guid.NewGuid();
        // This thread claims the name and ends without disposing its checker.
        var ended = new Thread(() => new SingleInstanceChecker(name).IsTheOnlyInstance());
        ended.Start();
        ended.Join();

        using var next = new SingleInstanceChecker(name);
        // A name left by an ended holder can still be taken by a new checker.
        Assert.True(next.IsTheOnlyInstance());
    }

    [Fact]
    public void Connection_state_follows_enable_disable_coverage_and_its_lead_time()
    {
        var lead = new Dictionary<FeedType, TimeSpan> { [FeedType.DataPlatform] = TimeSpan.FromMinutes(30) };
        // A 30-minute publishing lead for DataPlatform and a game start at 12:00 place the
        // connection start at 11:30.
        var value = new ConnectionStateValue("F1", lead, new Dictionary<FeedType, TimeSpan>(), false, false, false)
        {
            GameStartTimeUtc = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc)
        };

        value.SetIsCovered(FeedType.DataPlatform, true, ConnectionType.Publishing);
        value.Enable(FeedType.DataPlatform, ConnectionType.Publishing);
        // GetState returns a live object: the Disable call below shows through this same
        // reference.
        var publish = value.GetState(FeedType.DataPlatform, ConnectionType.Publisher);
        Assert.True(publish.IsEnabled && publish.IsCovered);
        // Enabling the publishing connection leaves the subscriber connection disabled.
        Assert.False(value.GetState(FeedType.DataPlatform, ConnectionType.Subscriber).IsEnabled);
        value.Disable(FeedType.DataPlatform, ConnectionType.Publishing);
        Assert.False(publish.IsEnabled);

        // 11:29 is one minute before the 11:30 connection start, so it is not yet time; 11:31 is
        // past it, so it is.
        Assert.False(value.IsTimeForConnectionStart(FeedType.DataPlatform, ConnectionType.Publishing, new DateTime(2026, 1, 1, 11, 29, 0, DateTimeKind.Utc)));
        Assert.True(value.IsTimeForConnectionStart(FeedType.DataPlatform, ConnectionType.Publishing, new DateTime(2026, 1, 1, 11, 31, 0, DateTimeKind.Utc)));
        // At 11:40 the remaining time is 11:30 − 11:40 = −10 minutes, so a negative value means
        // the start time has passed.
        Assert.Equal(TimeSpan.FromMinutes(-10), publish.GetRemainingTimeTillConnectionStart(value.GameStartTimeUtc.Value, new DateTime(2026, 1, 1, 11, 40, 0, DateTimeKind.Utc)));
    }
}
