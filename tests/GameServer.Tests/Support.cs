using System.Runtime.Serialization;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.GameServer.Translators;

namespace GameServer.Tests;

// Test doubles: an in-memory event store that numbers the events it stores, a scoring aggregate
// with its command, event, repository and handler, and a read model that sums the scores.
public sealed class MemoryEventStore : IEventStore
{
    private readonly Dictionary<string, List<Event>> streams = [];

    public event EventsStoredHandler EventsStored;

    public void Store(string fixtureId, Event[] events)
    {
        lock (streams)
        {
            foreach (var e in events)
                e.SequenceNo = Stream(fixtureId).Count + 1 + Array.IndexOf(events, e);
            Stream(fixtureId).AddRange(events);
        }
        EventsStored?.Invoke(fixtureId, events);
    }

    public void Replace(string fixtureId, Event[] events) { lock (streams) streams[fixtureId] = [.. events]; }
    public Event[] Load(string fixtureId) { lock (streams) return [.. Stream(fixtureId)]; }
    public int GetLastSequenceNo(string fixtureId) { lock (streams) return Stream(fixtureId).Count; }
    public void Delete(string fixtureId) { lock (streams) streams.Remove(fixtureId); }
    public void ClearCache(string fixtureId) { }

    private List<Event> Stream(string fixtureId) =>
        streams.TryGetValue(fixtureId, out var list) ? list : streams[fixtureId] = [];
}

[DataContract]
public sealed class ScoreCommand : Command
{
    public ScoreCommand(string fixtureId, int points) : base(fixtureId, Guid.NewGuid(), Guid.NewGuid(), "user-1", "test")
    {
        Points = points;
    }

    [DataMember] public int Points { get; set; }
}

[DataContract]
public sealed class ScoredEvent : Event<string>
{
    [DataMember] public int Points { get; set; }
}

public sealed class Team(string fixtureId, string id) : AggregateRoot<string>(fixtureId, id)
{
    public void AddPoints(int points)
    {
        if (points <= 0)
            throw new DomainException(42, "Points must be positive.");

        var context = CommandExecutionContext.Current;
        EventDispatcher.Send(this, new ScoredEvent
        {
            FixtureId = FixtureId,
            AggregateId = Id,
            Points = points,
            Metadata = new EventMetadata { CommandId = context.CommandId, CorrelationId = context.CorrelationId, UserId = context.UserId }
        });
    }
}

public sealed class TeamRepository(IEventStore eventStore) : AggregateRepository<Team, string>(eventStore)
{
    protected override Team CreateAggregate(string fixtureId, string aggregateId) => new(fixtureId, aggregateId);
}

public sealed class ScoreCommandHandler(IAggregateRepository<Team, string> repository) : CommandHandlerBase<ScoreCommand>
{
    protected override void Execute(ScoreCommand command)
    {
        var team = repository.Get(command.FixtureId, "home");
        team.AddPoints(command.Points);
        repository.Store(team);
    }
}

public sealed class ScoreHandlerFactory : CommandHandlerFactoryBase
{
    public ScoreHandlerFactory(IEventStore store) => RegisterCreator<ScoreCommand>(() => new ScoreCommandHandler(new TeamRepository(store)));
}

public sealed class ScoreValue : AggregatedValueBase
{
    public int Total { get; set; }
}

public sealed class ScoreAggregator : ReadModelAggregatorBase<ScoreValue>
{
    public ScoreAggregator(IEventStreamSubscriber subscriber) : base(subscriber)
    {
        Dispatcher.Register<ScoredEvent>(this, e =>
        {
            GetOrCreateAggregatedValue(e.FixtureId).Total += e.Points;
            RaiseStateChanged(e.FixtureId);
        });
    }

    public ScoreValue Get(string fixtureId) => GetOrCreateAggregatedValue(fixtureId);

    protected override ScoreValue CreateAggregatedValue(string fixtureId) => new() { FixtureId = fixtureId };

    protected override void AfterRebootstrap(string fixtureId, ScoreValue aggregatedValue) { }
}
