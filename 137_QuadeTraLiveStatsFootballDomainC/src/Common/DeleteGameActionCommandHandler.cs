/*
 * Deletes one game action from a fixture. The handler gives the base class its repository and a
 * new DeleteGameActionCommandValidation. Execute passes the command's action id and UTC timestamp
 * to Fixture.DeleteGameAction.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common
{
    internal class DeleteGameActionCommandHandler : FootballCommandHandlerBase<DeleteGameActionCommand>
    {
        public DeleteGameActionCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new DeleteGameActionCommandValidation())
        {
        }

        protected override void Execute(DeleteGameActionCommand command, Fixture fixture)
        {
            fixture.DeleteGameAction(command.GameActionId, command.TimeStampUtc);
        }
    }
}
