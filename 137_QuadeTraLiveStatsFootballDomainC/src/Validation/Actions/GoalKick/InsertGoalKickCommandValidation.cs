/*
 * Validates inserting a goal kick: it registers the period-break check and the insert-time check
 * for GoalKickAction, with the shared goal-kick team and taken-time rules between them.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.GoalKick
{
    internal class InsertGoalKickCommandValidation : FootballCommandValidation<InsertGoalKickCommand>
    {
        public InsertGoalKickCommandValidation()
        {
            AddValidation(new InsertIntoPeriodBreakValidation<GoalKickAction>());
            AddValidation(new GoalKickCommandValidation<InsertGoalKickCommand>());
            AddValidation(new InsertActionTimeValidation<GoalKickAction>());
        }
    }
}
