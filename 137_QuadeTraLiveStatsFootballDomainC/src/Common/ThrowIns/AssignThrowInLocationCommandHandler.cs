/*
 * Sets where an existing throw-in is taken from. Execute converts the command's ThrowInLocation
 * with CommandTranslator.Translate and passes it, with the action id, to
 * Fixture.AssignThrowInLocation. The base class receives an
 * AssignThrowInLocationCommandValidation.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.ThrowIn;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.ThrowIns;

internal class AssignThrowInLocationCommandHandler : FootballCommandHandlerBase<AssignThrowInLocationCommand>
{
    public AssignThrowInLocationCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new AssignThrowInLocationCommandValidation())
    {
    }

    protected override void Execute(AssignThrowInLocationCommand command, Fixture fixture)
    {
        fixture.AssignThrowInLocation(command.GameActionId, CommandTranslator.Translate(command.ThrowInLocation));
    }
}
