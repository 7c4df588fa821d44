using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.Connection.Services;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.Communication;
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
    private readonly IServiceBus bus = InMemoryServiceBusFactory.New().CreateServiceBus();
    private readonly MemoryEventStore store = new();

    [Fact]
    public async Task Command_sent_to_the_game_host_is_handled_by_the_aggregate_and_its_event_reaches_the_read_model()
    {
        var factory = new GameControllerFactory(id => new GameController(id, new CommandExecutor(new ScoreHandlerFactory(store)), store, new ServiceBusEventPublisher(bus)));
        using var host = new GameHost("host-1", "eq", bus, new SubscriptionConfigurator(), factory, store, TimeProvider.System,
            TimeSpan.FromMinutes(1), TimeSpan.FromMinutes(1), TimeSpan.FromMilliseconds(300));
        host.Start();
        var subscriber = new EventStreamSubscriber(bus, "Live");
        var aggregator = new ScoreAggregator(subscriber);
        var changed = new TaskCompletionSource<int>();
        aggregator.StateChanged += (_, e) => changed.TrySetResult(e.ReadModel.Total);
        subscriber.Start();
        var sender = new CommandSender(bus);
        sender.Start("conn-1");

        var started = await sender.SendAndWait(new StartGameCommandDto { FixtureId = "F1" });
        var result = await sender.SendAndWait(new ScoreCommand("F1", 2));

        Assert.True(started.WasSuccessful, started.ErrorMessage);
        Assert.True(result.WasSuccessful, result.ErrorMessage);
        Assert.Equal(2, await changed.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Equal(1, Assert.Single(store.Load("F1")).SequenceNo);
        Assert.True(host.Controllers.Get("F1").GameController.IsMaster);
    }

    [Fact]
    public void Controller_turns_a_domain_error_into_a_failed_result_and_a_stopped_controller_refuses_commands()
    {
        var controller = new GameController("F1", new CommandExecutor(new ScoreHandlerFactory(store)), store, new ServiceBusEventPublisher(bus));

        Assert.Throws<InvalidOperationException>(() => controller.ProcessCommand(new ScoreCommand("F1", 1)));
        controller.Start(ControllerMode.Master);
        var result = controller.ProcessCommand(new ScoreCommand("F1", 0));

        Assert.False(result.WasSuccessful);
        Assert.Equal("Points must be positive.", result.ErrorMessage);
        Assert.Empty(store.Load("F1"));
    }

    [Fact]
    public async Task Command_with_no_game_host_times_out_with_a_failed_result()
    {
        var sender = new CommandSender(bus, TimeSpan.FromMilliseconds(200), TimeSpan.FromMilliseconds(200));
        sender.Start("conn-1");

        var result = await sender.SendAndWait(new ScoreCommand("F1", 1));

        Assert.False(result.WasSuccessful);
        Assert.StartsWith("Command timed out", result.ErrorMessage);
    }

    private static ScoredEvent Scored(int sequenceNo, int points) => new() { FixtureId = "F1", SequenceNo = sequenceNo, Points = points };

    [Fact]
    public void Read_model_applies_events_in_sequence_drops_repeats_and_throws_on_a_gap()
    {
        var subscriber = new InMemoryEventStreamSubscriber();
        var aggregator = new ScoreAggregator(subscriber);

        subscriber.Bootstrap("F1", [Scored(1, 2), Scored(2, 3)]);
        subscriber.PublishEvent(Scored(3, 1));
        subscriber.PublishEvent(Scored(3, 1));

        Assert.Equal((6, 3), (aggregator.Get("F1").Total, aggregator.Get("F1").LastEventSequenceNo));
        Assert.Throws<EventStreamSequenceException>(() => subscriber.PublishEvent(Scored(5, 1)));
    }

    private sealed class TypedScoreAggregator : ReadModelAggregatorBase<ScoredEvent, ScoreValue>
    {
        public TypedScoreAggregator(IEventStreamSubscriber<ScoredEvent> subscriber) : base(subscriber) =>
            Dispatcher.Register<ScoredEvent>(this, e => Get(e.FixtureId).Total += e.Points);

        public ScoreValue Get(string fixtureId) => GetOrCreateAggregatedValue(fixtureId);
        protected override ScoreValue CreateAggregatedValue(string fixtureId) => new();
        protected override void AfterRebootstrap(string fixtureId, ScoreValue aggregatedValue) { }
    }

    [Fact]
    public void Typed_subscriber_feeds_both_the_typed_and_the_untyped_read_model()
    {
        var subscriber = new InMemoryEventStreamSubscriber<ScoredEvent>();
        var typed = new TypedScoreAggregator(subscriber);
        var untyped = new ScoreAggregator(subscriber);

        subscriber.Bootstrap("F1", [Scored(1, 2)]);
        subscriber.PublishEvent(Scored(2, 3));

        Assert.Equal((5, 2), (typed.Get("F1").Total, typed.Get("F1").LastEventSequenceNo));
        Assert.Equal(5, untyped.Get("F1").Total);
    }

    [Fact]
    public void Only_one_single_instance_checker_of_a_name_holds_it_until_disposed()
    {
        var name = "livestats-test-" + Guid.NewGuid();
        using var first = new SingleInstanceChecker(name);
        bool OtherThreadGetsIt() => Task.Run(() =>
        {
            using var other = new SingleInstanceChecker(name);
            return other.IsTheOnlyInstance(TimeSpan.FromMilliseconds(100));
        }).Result;

        Assert.True(first.IsTheOnlyInstance());
        Assert.False(OtherThreadGetsIt());
        first.Dispose();
        Assert.True(OtherThreadGetsIt());
    }

    [Fact]
    public void Connection_state_follows_enable_disable_coverage_and_its_lead_time()
    {
        var lead = new Dictionary<FeedType, TimeSpan> { [FeedType.DataPlatform] = TimeSpan.FromMinutes(30) };
        var value = new ConnectionStateValue("F1", lead, new Dictionary<FeedType, TimeSpan>(), false, false, false)
        {
            GameStartTimeUtc = new DateTime(2026, 1, 1, 12, 0, 0, DateTimeKind.Utc)
        };

        value.SetIsCovered(FeedType.DataPlatform, true, ConnectionType.Publishing);
        value.Enable(FeedType.DataPlatform, ConnectionType.Publishing);
        var publish = value.GetState(FeedType.DataPlatform, ConnectionType.Publisher);
        Assert.True(publish.IsEnabled && publish.IsCovered);
        Assert.False(value.GetState(FeedType.DataPlatform, ConnectionType.Subscriber).IsEnabled);
        value.Disable(FeedType.DataPlatform, ConnectionType.Publishing);
        Assert.False(publish.IsEnabled);

        Assert.False(value.IsTimeForConnectionStart(FeedType.DataPlatform, ConnectionType.Publishing, new DateTime(2026, 1, 1, 11, 29, 0, DateTimeKind.Utc)));
        Assert.True(value.IsTimeForConnectionStart(FeedType.DataPlatform, ConnectionType.Publishing, new DateTime(2026, 1, 1, 11, 31, 0, DateTimeKind.Utc)));
        Assert.Equal(TimeSpan.FromMinutes(-10), publish.GetRemainingTimeTillConnectionStart(value.GameStartTimeUtc.Value, new DateTime(2026, 1, 1, 11, 40, 0, DateTimeKind.Utc)));
    }
}
