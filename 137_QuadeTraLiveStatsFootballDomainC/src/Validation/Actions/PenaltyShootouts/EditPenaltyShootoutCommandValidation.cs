/*
 * Checks an edit to a penalty shootout kick by adding the kick field rules, with no phase or
 * insertion-time check like the insert validation has.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts
{
    using Commands.Actions.PenaltyShootouts;

    internal class EditPenaltyShootoutCommandValidation : FootballCommandValidation<EditPenaltyShootoutCommand>
    {
        public EditPenaltyShootoutCommandValidation()
        {
            AddValidation(new PenaltyShootoutCommandValidation<EditPenaltyShootoutCommand>());
        }
    }
}
