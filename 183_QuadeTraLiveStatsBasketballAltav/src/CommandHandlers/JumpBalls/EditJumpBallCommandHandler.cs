/*
 * Edits a jump ball on a fixture supplied by the edit base class, setting both jumpers and the
 * winning team. It then clears one flag from the actions that descend from that jump ball.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
using System.Linq;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.JumpBalls
{
	public class EditJumpBallCommandHandler : EditGameActionCommandHandlerBase<EditJumpBallCommand>
	{
		public EditJumpBallCommandHandler(IRepository repo)
			: base(repo)
		{
		}

		internal override void ExecuteEditGameAction(Fixture fixture, EditJumpBallCommand command)
		{
			fixture.EditJumpBall(command.GameActionId, command.Team1PlayerId, command.Team2PlayerId, command.WinnerTeamId);
			// Only descendants of the edited InitialJumpBall that implement IGameActionTimeEdit
			// are kept. The Where filter is deferred, so it is evaluated when UnflagGameActions
			// enumerates it, after the edit has run.
			var gameActions = fixture
				.GetGameAction<InitialJumpBall>(command.GameActionId)
				.GetDescendants()
				.Where(item => item is IGameActionTimeEdit);
			fixture.UnflagGameActions(GameActionFlag.RegisteredAheadGameClock, gameActions);
		}
	}
}
