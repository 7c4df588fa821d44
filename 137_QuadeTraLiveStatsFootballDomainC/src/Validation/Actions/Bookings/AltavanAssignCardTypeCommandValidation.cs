/*
 * Validation for assigning a card type under ALTAVAN rules. The base constructor registers the
 * game-not-over check first, then this constructor adds the card-type check.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Cards;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings
{
    /// <summary>
    /// ALTAVAN restricts which card types may be assigned.
    /// </summary>
    public class AltavanAssignCardTypeCommandValidation : CardWorkflowCommandValidationBase<AssignCardTypeCommand>
    {
        public AltavanAssignCardTypeCommandValidation()
        {
            AddValidation(ValidateCardType);
        }

        private static void ValidateCardType(AssignCardTypeCommand command, Fixture fixture)
        {
            // Only the command's card type is checked; the fixture is not read.
            BookingValidations.ValidateAltavanCardType(command.CardType);
        }
    }
}
