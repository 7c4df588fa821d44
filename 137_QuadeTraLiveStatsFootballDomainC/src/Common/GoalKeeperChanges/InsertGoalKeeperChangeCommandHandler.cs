/*
 * Inserts a goalkeeper change at a relative position among the fixture's actions. It returns the
 * int from InsertGoalKeeperChange to InsertGameActionCommandHandlerBase.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.GoalKeeperChanges;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.GoalKeeperChanges;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.GoalKeeperChanges
{
    internal class InsertGoalKeeperChangeCommandHandler : InsertGameActionCommandHandlerBase<InsertGoalKeeperChangeCommand>
    {
        public InsertGoalKeeperChangeCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new InsertGoalKeeperChangeCommandValidation())
        {
        }

        protected override int DoExecute(InsertGoalKeeperChangeCommand command, Fixture fixture)
        {
            // The entering and leaving player ids both come from the GameAction. The translated
            // relative position and the timestamp come last, the reverse of InsertFreeKick, which
            // takes the timestamp first.
            return fixture.InsertGoalKeeperChange(command.GameAction.TeamId, command.GameAction.PlayerEnteringId, 
                command.GameAction.PlayerLeavingId, command.GameAction.GameTime, 
                CommandTranslator.Translate(command.GameActionRelativePosition), command.TimeStampUtc);
        }
    }
}
