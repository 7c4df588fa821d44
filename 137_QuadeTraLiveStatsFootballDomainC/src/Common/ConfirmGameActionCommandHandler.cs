/*
 * Confirms one recorded game action on a fixture. The handler gives the base class its repository
 * and a new ConfirmGameActionCommandValidation. Its Execute passes the command's action id and UTC
 * timestamp to Fixture.ConfirmGameAction.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common
{
    internal class ConfirmGameActionCommandHandler : FootballCommandHandlerBase<ConfirmGameActionCommand>
    {
        public ConfirmGameActionCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new ConfirmGameActionCommandValidation())
        {
        }

        protected override void Execute(ConfirmGameActionCommand command, Fixture fixture)
        {
            fixture.ConfirmGameAction(command.GameActionId, command.TimeStampUtc);
        }
    }
}
