/*
 * Inserts a free kick at the place given by the command's relative position. It returns the int
 * from InsertFreeKick to InsertGameActionCommandHandlerBase.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.FreeKicks
{
    internal class InsertFreeKickCommandHandler : InsertGameActionCommandHandlerBase<InsertFreeKickCommand>
    {
        public InsertFreeKickCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new InsertFreeKickCommandValidation())
        {
        }

        protected override int DoExecute(InsertFreeKickCommand command, Fixture fixture)
        {
            var freeKickAction = command.GameAction;

            // Besides translating TakenLocation and PitchLocation, this call also translates
            // GameActionRelativePosition to say where the new action goes. The timestamp is the
            // first argument, and CausedByActionId follows the relative position at the end.
            return fixture.InsertFreeKick(command.TimeStampUtc, freeKickAction.GameTime, freeKickAction.TakenGameTime,
                CommandTranslator.Translate(freeKickAction.TakenLocation), freeKickAction.TeamId,
                CommandTranslator.Translate(freeKickAction.PitchLocation), freeKickAction.Reason, freeKickAction.SufferedPlayerId,
                freeKickAction.CommittedPlayerId, CommandTranslator.Translate(command.GameActionRelativePosition), freeKickAction.CausedByActionId);
        }
    }
}
