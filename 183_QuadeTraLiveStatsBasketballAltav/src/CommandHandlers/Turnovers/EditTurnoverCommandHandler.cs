/*
 * Edits a turnover through the shared edit pipeline, so the base class loads, applies the review
 * flag, and stores.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Turnovers
{
    public class EditTurnoverCommandHandler : EditGameActionCommandHandlerBase<EditTurnoverCommand>
    {
        public EditTurnoverCommandHandler(IRepository repo)
            : base(repo) { }

        /// <summary>
        /// Passes clock time, team, player, location, turnover type and steal player unchanged to
        /// Fixture.EditTurnover.
        /// </summary>
        internal override void ExecuteEditGameAction(Fixture fixture, EditTurnoverCommand command)
        {
            fixture.EditTurnover(
                command.GameActionId,
                command.ClockTime,
                command.TeamId,
                command.PlayerId,
                command.Location,
                command.TurnoverType,
                command.StealPlayerId);
        }
    }
}
