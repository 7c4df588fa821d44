/*
 * Registers a single check for assigning a penalty outcome location: the current phase must be in
 * progress, and the zone rules in PenaltyValidations are not registered here.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties
{
    internal class AssignPenaltyOutcomeLocationCommandValidation : FootballCommandValidation<AssignPenaltyOutcomeLocationCommand>
    {
        public AssignPenaltyOutcomeLocationCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}
