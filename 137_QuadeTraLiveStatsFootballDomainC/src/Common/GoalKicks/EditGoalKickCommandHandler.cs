/*
 * Overwrites an existing goal kick with the values on the command's GameAction, translating both
 * of its locations.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.GoalKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.GoalKicks
{
    internal class EditGoalKickCommandHandler : EditGameActionCommandHandler<EditGoalKickCommand>
    {
        public EditGoalKickCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new EditGoalKickCommandValidation())
        {
        }

        protected override void DoExecute(EditGoalKickCommand command, Fixture fixture)
        {
            var goalKickAction = command.GameAction;

            // TeamId comes before TakenLocation here, while EditFreeKick takes TakenLocation
            // first. Keep that order when changing either call.
            fixture.EditGoalKick(command.GameActionId, command.TimeStampUtc, goalKickAction.GameTime, goalKickAction.TakenGameTime, 
                goalKickAction.TeamId, CommandTranslator.Translate(goalKickAction.TakenLocation), 
                CommandTranslator.Translate(goalKickAction.PitchLocation));
        }
    }
}
