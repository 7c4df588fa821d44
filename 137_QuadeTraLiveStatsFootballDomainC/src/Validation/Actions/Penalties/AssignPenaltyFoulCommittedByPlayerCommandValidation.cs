/*
 * Registers the checks for naming the player who committed the foul on a penalty. The current
 * phase must be in progress and VAR must allow changes. The player must be active, and the penalty
 * must not already be linked as an effect.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties
{
    internal class AssignPenaltyFoulCommittedByPlayerCommandValidation : FootballCommandValidation<AssignPenaltyFoulCommittedByPlayerCommand>
    {
        public AssignPenaltyFoulCommittedByPlayerCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());

            AddValidation(new VarAllowsChangesValidation());

            AddValidation(PlayerValidation
                            .ForSinglePlayer<AssignPenaltyFoulCommittedByPlayerCommand>(c => c.PlayerId, a => a.Team.Opponent.Id)
                            .WithPlayerIsActive());

            AddValidation(ValidatePenaltyHasNoLink);
        }

        private static void ValidatePenaltyHasNoLink(AssignPenaltyFoulCommittedByPlayerCommand command, Fixture fixture)
        {
            CausedAndEffectLinkValidations.ValidateEffectActionHasNoLink(fixture, command.GameActionId);
        }
    }
}
