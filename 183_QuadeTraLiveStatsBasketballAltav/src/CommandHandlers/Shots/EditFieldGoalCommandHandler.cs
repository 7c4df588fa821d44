/*
 * Edits an existing field goal on a fixture supplied by the edit base class. Every detail of the
 * shot is passed in one call: clock time, team, shooter, location, result, shot type, fast-break
 * flag, and the optional assist, block and rebound data.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
	public class EditFieldGoalCommandHandler : EditGameActionCommandHandlerBase<EditFieldGoalCommand>
	{
		public EditFieldGoalCommandHandler(IRepository repo)
			: base(repo)
		{
		}

		internal override void ExecuteEditGameAction(Fixture fixture, EditFieldGoalCommand command)
		{
			// Arguments are named, so reordering the parameters of EditFieldGoal cannot silently
			// swap the several ids passed here.
			fixture.EditFieldGoal(
				fieldGoalId: command.GameActionId,
				clockTime: command.ClockTime,
				teamId: command.TeamId,
				playerId: command.PlayerId,
				location: command.Location,
				succeeded: command.Succeeded,
				shotType: command.ShotType,
				isFastBreak: command.IsFastBreak,
				assistPlayerId: command.AssistPlayerId,
				blockPlayerId: command.BlockPlayerId,
				reboundTime: command.ReboundTime,
				reboundTeamId: command.ReboundTeamId,
				reboundPlayerId: command.ReboundPlayerId
			);
		}
	}
}
