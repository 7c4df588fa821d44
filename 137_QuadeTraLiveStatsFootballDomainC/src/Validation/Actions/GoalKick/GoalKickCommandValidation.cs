/*
 * Holds the goal-kick rules shared by the insert and edit validators: the action must name a team,
 * and its taken time is checked against its game time by the inherited ValidateTakenTime.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.GoalKick
{
    internal class GoalKickCommandValidation<TCommand> : ActionCommandValidation<TCommand> where TCommand : Command, IActionCommand<GoalKickAction>
    {
        public override void Validate(TCommand command, Fixture fixture)
        {
            GoalKickAction goalKickAction = command.GameAction;

            // This runs first, so a goal kick without a team fails before any time check.
            TeamValidations.TeamMustBeSpecified(goalKickAction.TeamId);
            ValidateTakenTime(goalKickAction.GameTime, goalKickAction.TakenGameTime);
        }
    }
}
