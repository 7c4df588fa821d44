/*
 * Edits a turnover's clock time, team, player, location, type and steal player. The inherited edit
 * base then applies any review flag to the same game action.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Turnovers
{
	public class EditTurnoverCommandHandler : EditGameActionCommandHandlerBase<EditTurnoverCommand>
	{
		public EditTurnoverCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void ExecuteEditGameAction(Fixture fixture, EditTurnoverCommand command)
		{
			// Location is optional: a null command location is passed on as null, so the
			// translator is only called when a location exists.
			var updatedLocation = command.Location != null ? CommandModelTranslator.Translate(command.Location) : null;
			fixture.EditTurnover(command.GameActionId,
				CommandModelTranslator.Translate(command.ClockTime),
				CommandModelTranslator.Translate(command.TeamId),
				command.PlayerId,
				updatedLocation,
				CommandModelTranslator.Translate(command.TurnoverType),
				command.StealPlayerId);
		}
	}
}
