/*
 * Edits an existing jump ball through the edit-game-action base. The handler passes the action id
 * and both players' ids to the fixture.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.JumpBalls;

public class EditJumpBallCommandHandler : EditGameActionCommandHandlerBase<EditJumpBallCommand>
{
    public EditJumpBallCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository)
    {
    }

    /// <summary>
    /// Only the winning team id is translated; both player ids pass through as given.
    /// </summary>
    protected override void ExecuteEditGameAction(Fixture fixture, EditJumpBallCommand command) =>
        fixture.EditJumpBall(command.GameActionId, command.Team1PlayerId, command.Team2PlayerId, command.WinnerTeamId.Translate());
}
