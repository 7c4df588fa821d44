/*
 * Overwrites an existing free kick with the complete set of values carried on the command's
 * GameAction. The action id and timestamp come from the command itself. Every field is sent on
 * each edit, so a null or default value on the command is passed on as it is.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.FreeKicks
{
    internal class EditFreeKickCommandHandler : EditGameActionCommandHandler<EditFreeKickCommand>
    {
        public EditFreeKickCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new EditFreeKickCommandValidation())
        {
        }

        protected override void DoExecute(EditFreeKickCommand command, Fixture fixture)
        {
            var freeKickAction = command.GameAction;

            // TakenLocation and PitchLocation are converted by CommandTranslator. All other values
            // go in the order EditFreeKick declares, with CausedByActionId last.
            fixture.EditFreeKick(command.GameActionId, command.TimeStampUtc, freeKickAction.GameTime, freeKickAction.TakenGameTime,
                CommandTranslator.Translate(freeKickAction.TakenLocation), freeKickAction.TeamId, CommandTranslator.Translate(freeKickAction.PitchLocation),
                freeKickAction.Reason, freeKickAction.SufferedPlayerId, freeKickAction.CommittedPlayerId, freeKickAction.CausedByActionId);
        }
    }
}
