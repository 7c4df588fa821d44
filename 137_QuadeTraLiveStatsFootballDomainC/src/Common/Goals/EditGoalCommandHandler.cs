/*
 * Overwrites an existing goal with all the values on the command's GameAction. Optional parts are
 * copied into nullable locals first. The team credited with the goal is derived as the opponent of
 * the GameAction's TeamId. Review outcome and reason come from the optional Var object.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Goals
{
    internal class EditGoalCommandHandler : EditGameActionCommandHandler<EditGoalCommand>
    {
        /// <summary>
        /// The validation argument is optional and defaults to null. Whatever is given goes
        /// straight to the base class.
        /// </summary>
        public EditGoalCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<EditGoalCommand> validation = null)
            : base(repository, validation)
        {
        }

        protected override void DoExecute(EditGoalCommand command, Fixture fixture)
        {
            Events.Goals.GoalNetSection? goalNetSection = null;
            Location locationWithinGoalNetSection = null;

            var goalAction = command.GameAction;
            // The net section and the location within it are set together. Without a section, the
            // location stays null even if the command carries one.
            if (goalAction.GoalNetSection.HasValue)
            {
                goalNetSection = goalAction.GoalNetSection.Value;
                locationWithinGoalNetSection = CommandTranslator.Translate(goalAction.LocationWithinGoalNetSection);
            }

            Events.Goals.GoalScoringBodyPart? goalScoringBodyPart = null;
            if (goalAction.ScoringBodyPart.HasValue)
            {
                goalScoringBodyPart = goalAction.ScoringBodyPart.Value;
            }

            TeamId? assistsTeamId = null;
            if (goalAction.AssistsTeamId.HasValue)
            {
                assistsTeamId = goalAction.AssistsTeamId.Value;
            }

            // ScorerTeamId from the command is passed to EditGoal in the own-goal team position.
            TeamId? ownGoalForTeam = null;
            if (goalAction.ScorerTeamId.HasValue)
            {
                ownGoalForTeam = goalAction.ScorerTeamId.Value;
            }

            // The GameAction's TeamId is swapped for its opponent. So the team stored on the
            // action is never the one passed as goal-for.
            var goalForTeamId = goalAction.TeamId.Opponent();
            
            // With Var null, the null-conditional access passes null for both outcome and reason.
            fixture.EditGoal(command.GameActionId, goalAction.GameTime, command.TimeStampUtc, goalForTeamId, ownGoalForTeam,
                goalAction.ScorerPlayerId, CommandTranslator.Translate(goalAction.PitchLocation), goalNetSection, 
                locationWithinGoalNetSection, goalScoringBodyPart, assistsTeamId, goalAction.AssistPlayerId, 
                goalAction.SecondAssistPlayerId, goalAction.Description, goalAction.Var?.Outcome, goalAction.Var?.Reason);
        }
    }
}
