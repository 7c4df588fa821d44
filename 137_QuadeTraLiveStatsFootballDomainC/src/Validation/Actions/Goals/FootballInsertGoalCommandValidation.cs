using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals
{
    /// <summary>
    /// Validator for <see cref="InsertGoalCommand"/>.
    /// It ensures the goal is not inserted into a period break and has a valid time, and invokes
    /// <see cref="FootballGoalCommandValidation{TCommand}"/> to ensure
    /// a valid <see cref="InsertGoalCommand"/> command for Football.
    /// </summary>
    public class FootballInsertGoalCommandValidation : FootballCommandValidation<InsertGoalCommand>
    {
        /// <summary>
        /// The period break and time checks run before the goal content checks.
        /// </summary>
        public FootballInsertGoalCommandValidation()
        {
            AddValidation(new InsertIntoPeriodBreakValidation<GoalAction>());

            AddValidation(new InsertActionTimeValidation<GoalAction>());

            AddValidation(new FootballGoalCommandValidation<InsertGoalCommand>());
        }
    }
}
