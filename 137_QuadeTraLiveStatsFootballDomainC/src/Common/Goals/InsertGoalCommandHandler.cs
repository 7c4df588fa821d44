/*
 * Inserts a goal at a relative position among the fixture's actions. It returns the int from
 * InsertGoal to InsertGameActionCommandHandlerBase. Optional values mostly pass straight through.
 * Only the net section and its inner location are gated together.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Goals
{
    internal class InsertGoalCommandHandler : InsertGameActionCommandHandlerBase<InsertGoalCommand>
    {
        /// <summary>
        /// The validation comes in through the constructor instead of being built here.
        /// </summary>
        public InsertGoalCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<InsertGoalCommand> validation)
            : base(repository, validation)
        {
        }

        protected override int DoExecute(InsertGoalCommand command, Fixture fixture)
        {
            Events.Goals.GoalNetSection? goalNetSection = null;
            Location locationWithinGoalNetSection = null;
            var goalAction = command.GameAction;
            // As in EditGoalCommandHandler, the location within the net is only translated when a
            // section is present. Otherwise both stay null.
            if (goalAction.GoalNetSection.HasValue)
            {
                goalNetSection = goalAction.GoalNetSection.Value;
                locationWithinGoalNetSection = CommandTranslator.Translate(goalAction.LocationWithinGoalNetSection);
            }

            // As in EditGoal, the goal-for team is the opponent of the GameAction's TeamId.
            // ScorerTeamId, ScoringBodyPart and AssistsTeamId go in as nullable values without the
            // local copies that EditGoal makes. Var outcome and reason are both null when Var is
            // null.
            return fixture.InsertGoal(CommandTranslator.Translate(command.GameActionRelativePosition), goalAction.GameTime, 
                command.TimeStampUtc, goalAction.TeamId.Opponent(), goalAction.ScorerTeamId, goalAction.ScorerPlayerId, 
                CommandTranslator.Translate(goalAction.PitchLocation), goalNetSection, 
                locationWithinGoalNetSection, goalAction.ScoringBodyPart, goalAction.AssistsTeamId, goalAction.AssistPlayerId, 
                goalAction.SecondAssistPlayerId, goalAction.Description, goalAction.Var?.Outcome, goalAction.Var?.Reason);
        }
    }
}
