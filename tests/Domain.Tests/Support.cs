/*
 * The handler loads a Team by fixture and team id, calls AddPoints and then stores the team.
 * AddPoints does not change Score itself: it sends a ScoredEvent through EventDispatcher, and the
 * handler the Team registered in its constructor adds the event's points to Score. AddPoints takes
 * the event metadata from CommandExecutionContext.Current, so a context has to be current when it
 * runs. Points of zero or less are refused before any event is sent.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace Domain.Tests;

// Test doubles: a small scoring aggregate with its command, event, repository and handler, built on
// 074's base types the way a sport's domain uses them.
[System.Runtime.Serialization.DataContract]
public sealed class ScoreCommand : Command
{
    /// <summary>
    /// Two fresh Guids are passed on every construction, so no two commands share them even when
    /// fixture, team and points match.
    /// </summary>
    public ScoreCommand(string fixtureId, string team, int points)
        : base(fixtureId, Guid.NewGuid(), Guid.NewGuid(), "user-1", "test")
    {
        Team = team;
        Points = points;
    }

    [System.Runtime.Serialization.DataMember] public string Team { get; set; }
    [System.Runtime.Serialization.DataMember] public int Points { get; set; }
}

public sealed class ScoredEvent : Event<string>
{
    public int Points { get; set; }
}

public sealed class Team : AggregateRoot<string>
{
    public Team(string fixtureId, string id) : base(fixtureId, id)
    {
        // Score changes only through this handler, so an event sent for this instance is what
        // moves the total.
        EventDispatcher.Register<ScoredEvent>(this, e => Score += e.Points);
    }

    public int Score { get; private set; }

    public void AddPoints(int points)
    {
        // Zero and negative points throw DomainException with code 42 before anything is sent, so
        // Score and the event stream are left untouched.
        if (points <= 0)
            throw new DomainException(42, "Points must be positive.");

        // The command, correlation and user ids in the event come from the ambient context, not
        // from the Team.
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
        var team = repository.Get(command.FixtureId, command.Team);
        team.AddPoints(command.Points);
        // Store comes after AddPoints, so a refused command throws out of Execute before the team
        // is stored.
        repository.Store(team);
    }
}
