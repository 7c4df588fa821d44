/*
 * Applies an EditAssistCommand by passing its game action id and player id straight to the
 * fixture's EditAssist; the constructor only hands the repository on to the base class.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
    public class EditAssistCommandHandler : EditGameActionCommandHandlerBase<EditAssistCommand>
    {
        public EditAssistCommandHandler(IRepository repo) : base(repo)
        {
        }

        internal override void ExecuteEditGameAction(Fixture fixture, EditAssistCommand command)
        {
            fixture.EditAssist(command.GameActionId, command.PlayerId);
        }
    }
}
