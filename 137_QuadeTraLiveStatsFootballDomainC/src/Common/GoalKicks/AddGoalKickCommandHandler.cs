/*
 * Records a goal kick for the command's team at the given game time and timestamp.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.GoalKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKick;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.GoalKicks
{
    internal class AddGoalKickCommandHandler : FootballCommandHandlerBase<AddGoalKickCommand>
    {
        public AddGoalKickCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new AddGoalKickCommandValidation())
        {
        }

        protected override void Execute(AddGoalKickCommand command, Fixture fixture)
        {
            // Unlike AddFreeKick, nothing here changes ball possession or handles a caused-by
            // action.
            fixture.AddGoalKick(command.GameTime, command.TimeStampUtc, command.TeamId);
        }
    }
}
