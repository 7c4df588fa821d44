/*
 * Assigning a shot outcome is gated only by the check that the current phase is in progress.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots
{
    internal class AssignShotOutcomeCommandValidation : FootballCommandValidation<AssignShotOutcomeCommand>
    {
        public AssignShotOutcomeCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}
