/*
 * Tests the event-sourced domain layer on an in-memory store. Score commands go from a handler
 * through the team repository to the Team aggregate, and the resulting events land in the store.
 * Further tests cover the caching decorator and the event dispatcher. The rest cover the older
 * non-generic repository, aggregate root and process manager.
 */
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using Xunit;

namespace Domain.Tests;

public class DomainTests
{
    private readonly InMemoryEventStore store = new();

    /// <summary>
    /// Each call builds a new handler, but all handlers share the store, so later commands replay
    /// the events of earlier ones.
    /// </summary>
    private ICommandHandler Handler() => new ScoreCommandHandler(new TeamRepository(store));

    [Fact]
    public void Handler_runs_the_command_on_the_aggregate_and_stores_its_event_with_the_command_ids()
    {
        var command = new ScoreCommand("F1", "home", 2);

        Handler().Execute(command);

        var stored = Assert.IsType<ScoredEvent>(Assert.Single(store.Load("F1")));
        Assert.Equal(("home", 2), (stored.AggregateId, stored.Points));
        Assert.Equal((command.Id, command.CorrelationId, "user-1"),
            (stored.Metadata.CommandId, stored.Metadata.CorrelationId, stored.Metadata.UserId));
    }

    [Fact]
    public void Repository_replays_only_the_events_of_the_requested_aggregate_and_leaves_none_pending()
    {
        Handler().Execute(new ScoreCommand("F1", "home", 2));
        Handler().Execute(new ScoreCommand("F1", "away", 3));
        Handler().Execute(new ScoreCommand("F1", "home", 1));

        var home = new TeamRepository(store).Get("F1", "home");

        // Only the two home events replay, 2 + 1 = 3, while the away team's 3 is left out.
        // Rehydration leaves no pending events.
        Assert.Equal(3, home.Score);
        Assert.Empty(home.TransactionEvents);
    }

    [Fact]
    public void DomainException_from_a_handler_carries_the_command_fixture_and_the_context_is_released()
    {
        // Zero points makes the handler throw. The exception carries the fixture, code 42 and the
        // unclassified kind.
        var ex = Assert.Throws<DomainException>(() => Handler().Execute(new ScoreCommand("F7", "home", 0)));

        Assert.Equal(("F7", 42, ErrorKind.Unclassified), (ex.FixtureId, ex.Code, ex.ErrorKind));
        // The failed command stores nothing.
        Assert.Empty(store.Load("F7"));
        Handler().Execute(new ScoreCommand("F7", "home", 1)); // a second command can open its own context
        Assert.Single(store.Load("F7"));
    }

    [Fact]
    public void Cache_decorator_returns_the_same_instance_and_keeps_it_after_store()
    {
        var cached = new AggregateRepositoryCacheDecorator<Team, string>(new TeamRepository(store));
        var team = cached.Get("F1", "home");

        ((ICommandHandler)new ScoreCommandHandler(cached)).Execute(new ScoreCommand("F1", "home", 2));

        // The decorator returns the instance it first loaded, and the handler's store through it
        // keeps that instance. So the earlier reference sees the new score of 2.
        Assert.Same(team, cached.Get("F1", "home"));
        Assert.Equal(2, team.Score);
    }

    private sealed class Recipient;

    private sealed class OtherEvent : Event<string>;

    [Fact]
    public void Dispatcher_calls_handlers_of_the_exact_type_that_pass_their_filter_then_the_every_event_callback()
    {
        var dispatcher = new EventDispatcher();
        var recipient = new Recipient();
        var calls = new List<string>();
        dispatcher.Register<Event<string>>(recipient, _ => calls.Add("base"));
        dispatcher.Register<ScoredEvent>(recipient, e => calls.Add("scored " + e.Points), e => e.Points > 1);
        dispatcher.OnEveryEvent(e => calls.Add("every " + e.GetType().Name));

        dispatcher.Send(this, new ScoredEvent { Points = 1 });
        dispatcher.Send(this, new ScoredEvent { Points = 2 });
        dispatcher.Send(this, new OtherEvent());

        // Traced: points 1 fails the filter, so only the every-event callback runs. Points 2 runs
        // the typed handler before the callback. The Event<string> handler never fires, because
        // handlers match only the exact event type.
        Assert.Equal(["every ScoredEvent", "scored 2", "every ScoredEvent", "every OtherEvent"], calls);
        // Keeps the recipient reachable until after all the sends above.
        GC.KeepAlive(recipient);
    }

    // The older, non-generic line of 074 (GenericRepository, AggregateRoot, ProcessManagerBase)
    // running on Domain.Events.Event, which now derives from the contracts' Event.
    private sealed class Counted(string fixtureId) : QuadeTra.LiveStats.Domain.Events.Event(fixtureId, DateTime.UtcNow);

    private sealed class Counter : AggregateRoot
    {
        /// <summary>
        /// Counts every Counted event it receives, whether it comes from Add or from a replay.
        /// </summary>
        public Counter() : base(null) => EventDispatcher.Register<Counted>(this, _ => Count++);
        public int Count { get; private set; }
        public void Add() => EventDispatcher.Send(this, new Counted(Id));
    }

    [Fact]
    public void Generic_repository_stores_pending_domain_events_and_replays_them_into_a_new_instance()
    {
        var repository = new GenericRepository(store);
        var counter = repository.Get<Counter>("F2");
        counter.Add();
        counter.Add();

        repository.Store(counter);

        Assert.Empty(counter.TransactionEvents);
        // A fresh Get replays the two stored Counted events into a new instance, so its count is
        // 2.
        Assert.Equal(2, repository.Get<Counter>("F2").Count);
    }

    private sealed class Nudge() : QuadeTra.LiveStats.Domain.Commands.Command("F3", Guid.NewGuid(), Guid.NewGuid(), "u");

    private sealed class Nudger : ProcessManagerBase
    {
        /// <summary>
        /// Every Counted event queues a Nudge, but commands only leave through the callback given
        /// to Feed.
        /// </summary>
        public Nudger() => Dispatcher.Register<Counted>(this, _ => QueueCommand(new Nudge()));
        public int Resets { get; private set; }
        protected override void ResetState() => Resets++;
    }

    [Fact]
    public void Process_manager_queues_commands_when_fed_but_not_while_rehydrating()
    {
        var commands = new List<QuadeTra.LiveStats.Domain.Commands.Command>();
        var manager = new Nudger();
        manager.Feed([new Counted("F3")], commands.Add);

        manager.Reset([new Counted("F3"), new Counted("F3")]);

        // Feeding one event gave one command. The two replayed events queued none, ResetState ran
        // once, and rehydration is over afterwards.
        Assert.Single(commands);
        Assert.Equal(1, manager.Resets);
        Assert.False(manager.IsRehydrating);
    }
}
