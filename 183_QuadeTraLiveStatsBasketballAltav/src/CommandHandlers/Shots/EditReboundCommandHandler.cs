/*
 * Applies an EditReboundCommand by passing its game action id, clock time, team id and nullable
 * player id unchanged to the fixture's EditRebound; the constructor only hands the repository on
 * to the base class.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.CommandHandlers.Shots
{
    public class EditReboundCommandHandler : EditGameActionCommandHandlerBase<EditReboundCommand>
    {
        public EditReboundCommandHandler(IRepository repo) : base(repo)
        {
        }

        internal override void ExecuteEditGameAction(Fixture fixture, EditReboundCommand command)
        {
            fixture.EditRebound(command.GameActionId, command.ClockTime, command.TeamId, command.PlayerId);
        }
    }
}
