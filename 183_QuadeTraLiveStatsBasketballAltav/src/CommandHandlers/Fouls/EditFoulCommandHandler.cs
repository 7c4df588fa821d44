/*
 * Edits a recorded foul. It overrides ExecuteEditGameAction, which receives the Fixture as a
 * parameter, so this class neither loads nor stores the fixture itself.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Fouls
{
    public class EditFoulCommandHandler : EditGameActionCommandHandlerBase<EditFoulCommand>
    {
        public EditFoulCommandHandler(IRepository repo) : base(repo)
        {
        }

        internal override void ExecuteEditGameAction(Fixture fixture, EditFoulCommand command)
        {
            fixture.EditFoul(command.GameActionId, command.ClockTime, command.Location, command.TeamId, command.PlayerId, command.FoulType, command.FreeThrowCount, command.FoulOnPlayerId);
        }
    }
}
