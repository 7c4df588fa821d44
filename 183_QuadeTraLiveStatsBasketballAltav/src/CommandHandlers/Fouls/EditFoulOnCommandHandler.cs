/*
 * Changes the fouled player of a game action through the ExecuteEditGameAction override. The
 * Fixture comes in as a parameter and only EditFoulOn is called with the action id and player id,
 * so nothing is loaded or stored here.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.CommandHandlers;


namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Fouls
{
    public class EditFoulOnCommandHandler : EditGameActionCommandHandlerBase<EditFoulOnCommand>
    {
        public EditFoulOnCommandHandler(IRepository repo) : base(repo)
        {
        }

        internal override void ExecuteEditGameAction(Fixture fixture, EditFoulOnCommand command)
        {
            fixture.EditFoulOn(command.GameActionId, command.PlayerId);
        }
    }
}
