/*
 * Makes a new player the active goalkeeper for a team at a given game time. It is checked by a
 * validation instance that the handler builds itself.
 */
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.GoalKeeperChanges;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKeeperChanges;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.GoalKeeperChanges
{
    internal class ChangeActiveGoalKeeperCommandHandler : FootballCommandHandlerBase<ChangeActiveGoalKeeperCommand>
    {
        public ChangeActiveGoalKeeperCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new ChangeActiveGoalKeeperCommandValidation())
        {
        }

        protected override void Execute(ChangeActiveGoalKeeperCommand command, Fixture fixture)
        {
            // The argument order is team, then the new keeper, then game time, then timestamp.
            // Most Add calls in this folder instead start with game time.
            fixture.ChangeActiveGoalKeeper(command.TeamId, command.NewGkPlayerId, command.GameTime, command.TimeStampUtc);
        }
    }
}
