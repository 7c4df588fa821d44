/*
 * Edits a throw-in through the shared edit flow, which applies the review flag after DoExecute. No
 * validation is passed, so the edit base's null default is used.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.ThrowIns;

internal class EditThrowInCommandHandler : EditGameActionCommandHandler<EditThrowInCommand>
{
    public EditThrowInCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    protected override void DoExecute(EditThrowInCommand command, Fixture fixture)
    {
        // Both locations go through CommandTranslator.Translate, while the times and team id pass
        // unchanged.
        var throwIn = command.GameAction;

        fixture.EditThrowIn(
            command.GameActionId,
            command.TimeStampUtc,
            throwIn.GameTime,
            throwIn.TakenGameTime,
            throwIn.TeamId,
            CommandTranslator.Translate(throwIn.ThrowInLocation),
            CommandTranslator.Translate(throwIn.TakenLocation));
    }
}
