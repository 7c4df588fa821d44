/*
 * Handles a spectator-count command by passing the command's count unchanged to the fixture's
 * UpdateSpectatorsCount, with no checks here.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.GameSetup;

public class UpdateSpectatorsCountCommandHandler : CommandHandlerBase<UpdateSpectatorsCountCommand>
{
    public UpdateSpectatorsCountCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, UpdateSpectatorsCountCommand command) =>
        fixture.UpdateSpectatorsCount(command.SpectatorsCount);
}
