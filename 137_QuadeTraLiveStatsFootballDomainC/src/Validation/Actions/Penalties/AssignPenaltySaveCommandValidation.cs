/*
 * Registers a single check for assigning a penalty save: the fixture's current phase must be in
 * progress, and the save flag is not compared with the outcome here.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties
{
    internal class AssignPenaltySaveCommandValidation : FootballCommandValidation<AssignPenaltySaveCommand>
    {
        public AssignPenaltySaveCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}
