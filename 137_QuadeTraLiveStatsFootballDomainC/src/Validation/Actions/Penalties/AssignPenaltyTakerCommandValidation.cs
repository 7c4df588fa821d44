/*
 * Registers the checks for assigning a penalty taker. The current phase must be in progress and
 * VAR must allow changes. The named player must be active and not injured.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties
{
    internal class AssignPenaltyTakerCommandValidation : FootballCommandValidation<AssignPenaltyTakerCommand>
    {
        public AssignPenaltyTakerCommandValidation()
        {
            AddValidation(new CurrentPhaseIsInProgressValidation());

            AddValidation(new VarAllowsChangesValidation());

            // Unlike the foul player checks in this folder, this one also refuses an injured
            // player.
            AddValidation(PlayerValidation.ForSinglePlayer<AssignPenaltyTakerCommand>(c => c.PlayerId).WithPlayerIsActive().WithPlayerIsNotInjured());
        }
    }
}
