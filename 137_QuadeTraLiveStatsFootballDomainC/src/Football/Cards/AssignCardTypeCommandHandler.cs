/*
 * Sets the type of a card action through Fixture.AssignCardTypeWithRecalculation, passing the
 * action id and card type and no timestamp. The validation is injected through the constructor,
 * and the attribute on Execute allows only the InProgress status.
 */
using QuadeTra.LiveStats.Core.Attributes;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Football.Cards
{
    public class AssignCardTypeCommandHandler : FootballCommandHandlerBase<AssignCardTypeCommand>
    {
        public AssignCardTypeCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<AssignCardTypeCommand> validation)
            : base(repository, validation)
        {
        }

        [ValidateFixtureStatus(AllowedStatus.InProgress)]
        protected override void Execute(AssignCardTypeCommand command, Fixture fixture)
        {
            fixture.AssignCardTypeWithRecalculation(command.GameActionId, command.CardType);
        }
    }
}
