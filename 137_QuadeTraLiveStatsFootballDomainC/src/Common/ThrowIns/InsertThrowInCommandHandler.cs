/*
 * Inserts a throw-in at a chosen place among existing actions through the shared insert flow.
 * DoExecute returns the int from Fixture.InsertThrowIn, which the base uses to flag the new
 * throw-in if the command asks.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.ThrowIn;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.ThrowIns;

internal class InsertThrowInCommandHandler : InsertGameActionCommandHandlerBase<InsertThrowInCommand>
{
    public InsertThrowInCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new InsertThrowInCommandValidation())
    {
    }

    protected override int DoExecute(InsertThrowInCommand command, Fixture fixture)
    {
        var throwIn = command.GameAction;

        // The relative position and both locations are translated. The timestamp is the third
        // argument here, not the second as in the edit call.
        return fixture.InsertThrowIn(
            throwIn.GameTime,
            throwIn.TakenGameTime,
            command.TimeStampUtc,
            throwIn.TeamId,
            CommandTranslator.Translate(throwIn.ThrowInLocation),
            CommandTranslator.Translate(throwIn.TakenLocation),
            CommandTranslator.Translate(command.GameActionRelativePosition));
    }
}
