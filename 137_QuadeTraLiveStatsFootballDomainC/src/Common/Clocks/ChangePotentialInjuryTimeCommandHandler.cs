/*
 * Handles ChangePotentialInjuryTimeCommand with a validation supplied by the caller, so each
 * league can register its own rule; the handler itself only forwards the command.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Clocks;

/// <summary>
/// Sets the injury time expected in the current phase before any is confirmed.
/// </summary>
internal class ChangePotentialInjuryTimeCommandHandler : FootballCommandHandlerBase<ChangePotentialInjuryTimeCommand>
{
    public ChangePotentialInjuryTimeCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<ChangePotentialInjuryTimeCommand> validation)
        : base(repository, validation)
    {
    }

    protected override void Execute(ChangePotentialInjuryTimeCommand command, Fixture fixture)
    {
        // Unlike AddInjuryTime, this fixture method takes the injury time first, followed by the
        // game time and the timestamp.
        fixture.ChangePotentialInjuryTime(command.InjuryTime, command.GameTime, command.TimeStampUtc);
    }
}
