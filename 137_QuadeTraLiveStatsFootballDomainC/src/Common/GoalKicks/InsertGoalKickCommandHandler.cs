/*
 * Inserts a goal kick at a relative position among the fixture's actions. It returns the int from
 * InsertGoalKick to InsertGameActionCommandHandlerBase.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.GoalKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.GoalKicks
{
    internal class InsertGoalKickCommandHandler : InsertGameActionCommandHandlerBase<InsertGoalKickCommand>
    {
        public InsertGoalKickCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new InsertGoalKickCommandValidation())
        {
        }

        protected override int DoExecute(InsertGoalKickCommand command, Fixture fixture)
        {
            var goalKickAction = command.GameAction;

            // The translated relative position is the first argument here, unlike InsertFreeKick,
            // which puts it near the end. Both locations are translated as well.
            var actionIndex = fixture.InsertGoalKick(CommandTranslator.Translate(command.GameActionRelativePosition), 
                command.TimeStampUtc, goalKickAction.GameTime, goalKickAction.TakenGameTime, goalKickAction.TeamId, 
                CommandTranslator.Translate(goalKickAction.TakenLocation), CommandTranslator.Translate(goalKickAction.PitchLocation) );

            // The value is handed back unchanged.
            return actionIndex;
        }
    }
}
