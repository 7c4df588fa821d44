/*
 * Handles a clear-fixture command by calling CleanFixture on the loaded fixture, reading no data
 * from the command itself.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.GameSetup;

public class ClearFixtureCommandHandler : CommandHandlerBase<ClearFixtureCommand>
{
    public ClearFixtureCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, ClearFixtureCommand command) => fixture.CleanFixture();
}
