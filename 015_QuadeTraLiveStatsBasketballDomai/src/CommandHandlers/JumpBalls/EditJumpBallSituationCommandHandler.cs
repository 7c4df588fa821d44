/*
 * Edits an existing jump-ball situation through the edit-game-action base. The handler translates
 * its clock time and reason before the fixture applies them.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.JumpBalls;

public sealed class EditJumpBallSituationCommandHandler : EditGameActionCommandHandlerBase<EditJumpBallSituationCommand>
{
    public EditJumpBallSituationCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    /// <summary>
    /// The situation is found by GameActionId, and both values are replaced together.
    /// </summary>
    protected override void ExecuteEditGameAction(Fixture fixture, EditJumpBallSituationCommand command) =>
        fixture.EditJumpBallSituation(command.GameActionId, command.ClockTime.Translate(), command.Reason.Translate());
}
