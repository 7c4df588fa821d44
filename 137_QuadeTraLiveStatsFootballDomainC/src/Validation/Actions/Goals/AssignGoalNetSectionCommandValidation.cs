/*
 * Validates commands that assign a net section to an existing goal, adding a phase check to the
 * checks the goal-update base supplies.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    /// <summary>
    /// Validation for <see cref="AssignGoalNetSectionCommand"/>.
    /// </summary>
    internal class AssignGoalNetSectionCommandValidation : UpdateGoalCommandValidation<AssignGoalNetSectionCommand>
    {
        public AssignGoalNetSectionCommandValidation()
        {
            // A net section can be assigned only while the current phase is in progress, whatever
            // the goal's own time.
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}
