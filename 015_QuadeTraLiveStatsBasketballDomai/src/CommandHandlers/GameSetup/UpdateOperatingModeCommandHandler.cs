/*
 * Handles an operating-mode command by translating the mode and handing it to the fixture, with no
 * match-state restriction in this handler.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.GameSetup;

public class UpdateOperatingModeCommandHandler : CommandHandlerBase<UpdateOperatingModeCommand>
{
    public UpdateOperatingModeCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void Execute(Fixture fixture, UpdateOperatingModeCommand command)
    {
        // A null mode makes the command a no-op.
        if (command.OperatingMode != null)
        {
            fixture.UpdateOperatingMode(command.OperatingMode.Translate());
        }
    }
}
