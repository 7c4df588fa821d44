/*
 * Runs the full penalty field checks, with the command's game action id passed to the card-link
 * check as the current action id.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties
{
    internal class EditPenaltyCommandValidation : FootballCommandValidation<EditPenaltyCommand>
    {
        public EditPenaltyCommandValidation()
        {
            AddValidation(new PenaltyCommandValidation<EditPenaltyCommand>(c => c.GameActionId));
        }
    }
}
