/*
 * Applies an EditBlockCommand by passing its game action id and player id straight to the
 * fixture's EditBlock; the constructor only hands the repository on to the base class.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
    public class EditBlockCommandHandler : EditGameActionCommandHandlerBase<EditBlockCommand>
    {
        public EditBlockCommandHandler(IRepository repo) : base(repo)
        {
        }

        internal override void ExecuteEditGameAction(Fixture fixture, EditBlockCommand command)
        {
            fixture.EditBlock(command.GameActionId, command.PlayerId);
        }
    }
}
