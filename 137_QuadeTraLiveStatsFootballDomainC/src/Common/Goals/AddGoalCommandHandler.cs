/*
 * Records a goal and gives possession to the opponent of the scoring team. The goal is linked to a
 * caused-by action when one applies; otherwise it is added on its own. The new action id is then
 * tied to any video review that started it, and action risks are cleared at the goal's game time
 * and timestamp. Steps run in this order: take the caused-by action, change possession, add the
 * goal, assign the review, clear risks.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Goals
{
    internal class AddGoalCommandHandler : FootballCommandHandlerBase<AddGoalCommand>
    {
        public AddGoalCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AddGoalCommandValidation())
        {
        }

        protected override void Execute(AddGoalCommand command, Fixture fixture)
        {
            // This stays null to mark that no goal has been added yet.
            int? actionId = null;
            if (command.CausedByActionId.HasValue)
            {
                // The caused-by action is marked as taken, without a location, before the linked
                // goal is added.
                fixture.TakeGameActionWithoutLocation(command.CausedByActionId.Value, command.GameTime,command.TimeStampUtc);
                fixture.ChangeBallPossession(command.GameTime, command.TimeStampUtc, command.GoalForTeam.Opponent());
                actionId = fixture.AddGoalFromAction(command.GameTime, command.TimeStampUtc, command.GoalForTeam, command.CausedByActionId.Value);
            }

            // actionId is still null in two cases: no caused-by id was given, or AddGoalFromAction
            // gave back null. In both cases the goal is added on its own, with a possession change
            // just before it.
            if (actionId == null)
            {
                fixture.ChangeBallPossession(command.GameTime, command.TimeStampUtc, command.GoalForTeam.Opponent());
                actionId = fixture.AddGoal(command.GameTime, command.TimeStampUtc, command.GoalForTeam);
            }

            // The review is pointed at the new goal's id first and then given the NewAction
            // outcome. This uses actionId.Value, so it relies on one of the add calls above having
            // set it.
            if(command.StartedBecauseOfVarId != null)
            {
                fixture.AssignVar(command.StartedBecauseOfVarId.Value, actionId.Value, command.TimeStampUtc);
                fixture.AssignVarOutcome(command.StartedBecauseOfVarId.Value, Events.VideoReviews.VarOutcome.NewAction, command.TimeStampUtc);
            }

            // The risk types to clear are a one-element array holding the default value of
            // ActionRiskType.
            fixture.ClearActionRisks(command.TimeStampUtc, command.GameTime, new[] { default(Events.Risks.ActionRiskType) });

        }
    }
}
