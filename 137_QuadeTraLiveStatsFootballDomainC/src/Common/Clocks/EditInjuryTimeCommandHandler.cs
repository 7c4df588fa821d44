/*
 * Derives from EditGameActionCommandHandler and overrides DoExecute, not Execute as the other
 * handlers here do; the validation is injected.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Clocks;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Clocks;

/// <summary>
/// Rewrites the amount and phase time of recorded injury time.
/// </summary>
internal class EditInjuryTimeCommandHandler : EditGameActionCommandHandler<EditInjuryTimeCommand>
{
    public EditInjuryTimeCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<EditInjuryTimeCommand> validation)
        : base(repository, validation)
    {
    }

    protected override void DoExecute(EditInjuryTimeCommand command, Fixture fixture)
    {
        // The game action id names the injury-time entry to change; the amount, game time and
        // timestamp follow in that order.
        fixture.EditInjuryTime(command.GameActionId, command.InjuryTime, command.GameTime, command.TimeStampUtc);
    }
}
