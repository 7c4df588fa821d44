using QuadeTra.LiveStats.EventStore;
using QuadeTra.eScoresheet.Volleyball.Domain;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Resolvers;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace Volleyball.Tests;

/// <summary>
/// Test helper: one fixture's event stream behind the real repository, and a runner that sends a
/// command through its handler the way the command executor does.
/// </summary>
public sealed class ScoresheetFixture
{
    public const string FixtureId = "fixture-1";

    public InMemoryEventStore Store { get; } = new();

    public VolleyballRepository Repository { get; }

    public ScoresheetFixture()
    {
        Repository = new VolleyballRepository(Store, new EventBackwardsResolver());
    }

    /// <summary>
    /// Runs the command and returns the events it stored.
    /// </summary>
    public Event[] Send<TCommand>(Func<IVolleyballRepository, ICommandHandler> handler, TCommand command)
        where TCommand : VolleyballCommand
    {
        var before = Store.Load(FixtureId).Length;
        command.FixtureId = FixtureId;
        command.Id = Guid.NewGuid();
        command.CorrelationId = Guid.NewGuid();
        command.UserId = "scorer";
        handler(Repository).Execute(command);
        return Store.Load(FixtureId).Skip(before).ToArray();
    }
}
