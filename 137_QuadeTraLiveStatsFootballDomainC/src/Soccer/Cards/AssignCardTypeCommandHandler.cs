/*
 * Sets the card type on an existing card action by game-action id. The validation for
 * AssignCardTypeCommand is injected by the caller rather than fixed here.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using DataContractCommands = QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Soccer.Cards
{
    public class AssignCardTypeCommandHandler : FootballCommandHandlerBase<DataContractCommands.AssignCardTypeCommand>
    {
        public AssignCardTypeCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<DataContractCommands.AssignCardTypeCommand> validation)
            : base(repository, validation)
        {
        }

        protected override void Execute(DataContractCommands.AssignCardTypeCommand command, Fixture fixture)
        {
            // As in the allocate step, the WithoutRecalculation form is called and nothing else.
            fixture.AssignCardTypeWithoutRecalculation(command.GameActionId, command.CardType);
        }
    }
}
