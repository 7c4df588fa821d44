/*
 * Validates adding a goal kick with a single registered check that the fixture's current phase is
 * in progress; no team or time rules are applied here.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.GoalKick
{
    internal class AddGoalKickCommandValidation : FootballCommandValidation<AddGoalKickCommand>
    {
        public AddGoalKickCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());
        }
    }
}
