/*
 * Validates every field of the penalty carried by a command against the fixture. Validate checks
 * any card link first, then the players, the outcome zone, the save flag, the taken time and the
 * description. Each failed rule throws, so the first broken rule stops all later checks.
 */
using System;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Shared;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Penalties
{
    internal class PenaltyCommandValidation<TCommand> : ActionCommandValidation<TCommand> where TCommand : Command, IActionCommand<PenaltyAction>
    {
        /// <summary>
        /// Gives the id of the action being validated, or null; it is used only in the card-link
        /// check.
        /// </summary>
        private readonly Func<TCommand, int?> getActionId;

        public PenaltyCommandValidation(Func<TCommand, int?> getActionId)
        {
            this.getActionId = getActionId;
        }

        public override void Validate(TCommand command, Fixture fixture)
        {
            var penalty = command.GameAction;

            ValidateCausableAction(command, penalty, fixture);

            // A taker is required, so a penalty without one throws before any player activity
            // check runs.
            if (!penalty.TakingPlayerId.HasValue) throw ErrorCodes.Game.TeamMemberMustBeSpecified.Exception(Resources.Fixture_EditBooking_Team_member_must_be_specified);
            TeamValidations.PlayerIsActive(fixture, penalty.TeamId, penalty.TakingPlayerId.Value);

            if (penalty.FouledPlayerId.HasValue)
            {
                // The fouled player must be active in the opposing team, while the taker and the
                // foul-against player are checked in the penalty's own team.
                TeamValidations.PlayerIsActive(fixture, penalty.TeamId.Opponent(), penalty.FouledPlayerId.Value);
            }

            if (penalty.FoulAgainstPlayerId.HasValue)
            {
                // A foul-against player is allowed only when the penalty's Reason is Foul.
                PenaltyValidations.ValidateCanAssignFoulAgainstPlayer(penalty.Reason);
                TeamValidations.PlayerIsActive(fixture, penalty.TeamId, penalty.FoulAgainstPlayerId.Value);
            }

            // The zone is checked only when one is set, so a null Section never reaches the
            // missing-zone error in ValidateOutcomeLocation.
            if (penalty.Section.HasValue)
                PenaltyValidations.ValidateOutcomeLocation(penalty.Outcome, penalty.Section);

            PenaltyValidations.ValidateSave(penalty.Outcome, penalty.WasSaved);
            ValidateTakenTime(penalty.GameTime, penalty.TakenGameTime);

            // Any outcome other than Goal, including null, needs a description. For example, a
            // ShotOff penalty with an empty description throws, while a Goal does not.
            switch (penalty.Outcome)
            {
                case not PenaltyOutcome.Goal:
                    DescriptionValidations.ValidateIsNotEmpty(penalty.Description);
                    break;
            }

            // The length limit applies to every outcome.
            DescriptionValidations.ValidateLength(penalty.Description);
        }

        private void ValidateCausableAction(TCommand command, PenaltyAction penalty, Fixture fixture)
        {
            // A penalty that is not caused by another action skips every card-link rule.
            if (!penalty.CausedByActionId.HasValue)
                return;

            CausedAndEffectLinkValidations.ValidateCardLink(fixture, penalty.CausedByActionId.Value, getActionId.Invoke(command), penalty.GameTime, penalty.TeamId);

            // A card-linked penalty may carry no reason, no foul-against player and no fouled
            // player, and each one that is set throws its own error code.
            if (command.GameAction.Reason.HasValue)
                throw ErrorCodes.Penalty.PenaltyCannotHaveReason.Exception(Resources.EditPenaltyCommandValidation_ValidateTeam_Cannot_add_reason_for_penalty_that_is_linked_with_a_card);

            if (command.GameAction.FoulAgainstPlayerId.HasValue)
                throw ErrorCodes.Penalty.PenaltyCannotHaveFouledAgainstPlayer.Exception(Resources.EditPenaltyCommandValidation_ValidateCardLink_Cannot_add_foul_suffered_player_for_penalty_that_is_linked_with_a_card_);

            if (command.GameAction.FouledPlayerId.HasValue)
                throw ErrorCodes.Penalty.PenaltyCannotHaveFoulCommitedPlayer.Exception(Resources.EditPenaltyCommandValidation_ValidateCardLink_Cannot_add_foul_committed_player_for_penalty_that_is_linked_with_a_card_);
        }
    }
}
