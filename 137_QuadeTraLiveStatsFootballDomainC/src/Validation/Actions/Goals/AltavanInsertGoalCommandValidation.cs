/*
 * Validates inserting a goal: the period-break and insert-time checks for GoalAction are
 * registered before the full Altavan goal check, which covers scorer, assists and description.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    public class AltavanInsertGoalCommandValidation : FootballCommandValidation<InsertGoalCommand>
    {
        public AltavanInsertGoalCommandValidation()
        {
            AddValidation(new InsertIntoPeriodBreakValidation<GoalAction>());
            AddValidation(new InsertActionTimeValidation<GoalAction>());
            AddValidation(new AltavanGoalCommandValidation<InsertGoalCommand>());
        }
    }
}
