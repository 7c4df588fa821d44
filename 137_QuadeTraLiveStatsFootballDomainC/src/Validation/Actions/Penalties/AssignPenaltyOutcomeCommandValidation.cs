/*
 * Registers a single check for assigning a penalty outcome: the fixture's current phase must be in
 * progress, and nothing about the outcome value is checked here.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties
{
    internal class AssignPenaltyOutcomeCommandValidation : FootballCommandValidation<AssignPenaltyOutcomeCommand>
    {
        public AssignPenaltyOutcomeCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}
