/*
 * Registers the checks for assigning a foul against a player on an existing penalty. The current
 * phase must be in progress and VAR must allow changes. The penalty must not already be linked as
 * an effect, its reason must permit such a foul, and the named player must be active.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties
{
    public class AssignPenaltyFoulAgainstPlayerCommandValidation : FootballCommandValidation<AssignPenaltyFoulAgainstPlayerCommand>
    {
        public AssignPenaltyFoulAgainstPlayerCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());

            AddValidation(new VarAllowsChangesValidation());

            AddValidation(ValidateCanAssignFoulAgainstPlayer);

            AddValidation(PlayerValidation.ForSinglePlayer<AssignPenaltyFoulAgainstPlayerCommand>(c => c.PlayerId).WithPlayerIsActive());
        }

        private static void ValidateCanAssignFoulAgainstPlayer(AssignPenaltyFoulAgainstPlayerCommand command, Fixture fixture)
        {
            CausedAndEffectLinkValidations.ValidateEffectActionHasNoLink(fixture, command.GameActionId);

            // The reason comes from the penalty already stored in the action log, not from this
            // command, so a penalty whose recorded reason is not Foul is refused.
            PenaltyValidations.ValidateCanAssignFoulAgainstPlayer(fixture.ActionLog.GetGameAction<QuadeTra.LiveStats.Football.Domain.Actions.Penalties.Penalty>(command.GameActionId).Reason);
        }
    }
}
