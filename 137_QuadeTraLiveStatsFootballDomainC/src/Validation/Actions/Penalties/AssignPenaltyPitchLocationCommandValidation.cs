/*
 * Registers two checks for assigning a penalty pitch location. The current phase must be in
 * progress, and the penalty must not already be linked as the effect of another action.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties
{
    internal class AssignPenaltyPitchLocationCommandValidation : FootballCommandValidation<AssignPenaltyPitchLocationCommand>
    {
        public AssignPenaltyPitchLocationCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
            AddValidation(ValidatePenaltyHasNoLink);
        }

        private static void ValidatePenaltyHasNoLink(AssignPenaltyPitchLocationCommand command, Fixture fixture)
        {
            // The penalty is identified by the command's game action id.
            CausedAndEffectLinkValidations.ValidateEffectActionHasNoLink(fixture, command.GameActionId);
        }
    }
}
