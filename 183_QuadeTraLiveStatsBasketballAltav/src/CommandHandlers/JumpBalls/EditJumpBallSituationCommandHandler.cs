/*
 * Edits a jump-ball situation on a fixture handed in by the edit base class. The action id, the
 * new clock time and the reason are passed straight to EditJumpBallSituation. This handler neither
 * loads nor stores the fixture itself.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.JumpBalls;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.JumpBalls
{
	public class EditJumpBallSituationCommandHandler : EditGameActionCommandHandlerBase<EditJumpBallSituationCommand>
	{
		public EditJumpBallSituationCommandHandler(IRepository repo)
			: base(repo)
		{
		}

		internal override void ExecuteEditGameAction(Fixture fixture, EditJumpBallSituationCommand command)
		{
			fixture.EditJumpBallSituation(command.GameActionId, command.ClockTime, command.Reason);
		}
	}
}
