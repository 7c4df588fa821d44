/*
 * Validates editing a goal kick by reusing the shared goal-kick check, without the period-break
 * and insert-time checks that inserting adds.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.GoalKick
{
    internal class EditGoalKickCommandValidation : FootballCommandValidation<EditGoalKickCommand>
    {
        public EditGoalKickCommandValidation()
        {
            AddValidation(new GoalKickCommandValidation<EditGoalKickCommand>());
        }
    }
}
