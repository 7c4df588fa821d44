/*
 * Applies an EditStealCommand by passing its game action id and player id straight to the
 * fixture's EditSteal; the constructor only hands the repository on to the base class.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Turnovers
{
    public class EditStealCommandHandler : EditGameActionCommandHandlerBase<EditStealCommand>
    {
        public EditStealCommandHandler(IRepository repo) : base(repo)
        {
        }

        internal override void ExecuteEditGameAction(Fixture fixture, EditStealCommand command)
        {
            fixture.EditSteal(command.GameActionId, command.PlayerId);
        }
    }
}
