/*
 * Checks cause-and-effect links between game actions: a card that causes another action, and a
 * goal or scored penalty followed by a kick-off. CausedByCardValidation reads the team, time and
 * action id from a command through delegates and, for ICausable commands with a causing action id
 * set, passes them to ValidateCardLink. The static helpers read the fixture's action log and throw
 * a coded exception at the first broken rule. ValidateCausedActionAlreadyHaveLink lets a causing
 * action have at most one effect linked to it.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Actions;
using QuadeTra.LiveStats.Football.Domain.Actions.Cards;
using QuadeTra.LiveStats.Football.Domain.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Actions.Penalties;
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions
{
    internal class CausedByCardValidation<TCommand> : ICommandValidation<TCommand> where TCommand : global::QuadeTra.LiveStats.DataContracts.Commands.Command
    {
        private readonly Func<TCommand, TeamId> getTeamId;
        private readonly Func<TCommand, TimeSpan> getGameTime;
        private readonly Func<TCommand, int?> getActionId;

        public CausedByCardValidation(Func<TCommand, TeamId> getTeamId, Func<TCommand, TimeSpan> getGameTime, Func<TCommand, int?> getActionId)
        {
            this.getTeamId = getTeamId;
            this.getGameTime = getGameTime;
            this.getActionId = getActionId;
        }

        public void Validate(TCommand command, Fixture fixture)
        {
            // Commands that cannot carry a cause link, or carry none, pass unchecked.
            if (!(command is ICausable causableCommand))
            {
                return;
            }

            if (!causableCommand.CausedByActionId.HasValue)
            {
                return;
            }

            CausedAndEffectLinkValidations.ValidateCardLink(fixture, causableCommand.CausedByActionId.Value, getActionId(command), getGameTime(command), getTeamId(command));
        }
    }

    public static class CausedAndEffectLinkValidations
    {
        /// <summary>
        /// causingCardActionId is the booking being linked to, and gameActionId is the action being
        /// validated; it may be null and is passed on to the single-link check.
        /// </summary>
        public static void ValidateCardLink(Fixture fixture, int causingCardActionId, int? gameActionId, TimeSpan actionTime, TeamId teamId)
        {
            if (fixture.ActionLog.GetGameAction(causingCardActionId) is not Booking booking)
            {
                throw ErrorCodes.CausableAction.CanLinkOnlyWithCards.Exception(Resources.CausedByCardValidation_Validate_Action_can_only_be_linked_with_card_);
            }

            // The single-link check runs before the game-start check, so a booking that is both
            // already linked and before kick-off reports the link error.
            ValidateCausedActionAlreadyHaveLink(fixture, causingCardActionId, gameActionId);

            if (fixture.IsActionBeforeGameStart(booking))
            {
                throw ErrorCodes.CausableAction.NoDesiredActionTimeExceptKickOff.Exception(Resources.CausedByActionValidations_ValidateCausedByCard_Cannot_link_actions_that_are_before_game_start_);
            }
        }

        public static void ValidateKickOffLink(Fixture fixture, int? scoringActionId, int? kickOffId)
        {
            if (!scoringActionId.HasValue)
            {
                throw ErrorCodes.CausableAction.KickOffCanLinkOnlyWithGoal.Exception(Resources.CausedAndEffectLinkValidations_ValidateKickOffLink_Kick_off_must_be_linked_with_goal_or_penalty_goal_);
            }

            var action = fixture.ActionLog.GetGameAction(scoringActionId.Value);

            // A Penalty passes only when its Result.Outcome is Goal, so a missed or saved penalty
            // is rejected just like any non-scoring action.
            if (action is not Goal && action is not Penalty { Result.Outcome: PenaltyOutcome.Goal })
            {
                throw ErrorCodes.CausableAction.CanLinkOnlyWithCards.Exception(Resources.CausedAndEffectLinkValidations_ValidateKickOffLink_Kick_off_must_be_linked_with_goal_or_penalty_goal_);
            }

            ValidateCausedActionAlreadyHaveLink(fixture, scoringActionId.Value, kickOffId);
        }

        public static void ValidateCausedActionAlreadyHaveLink(Fixture fixture, int causedActionId, int? effectedActionId)
        {
            // Scans the whole log for an IEffect whose CausedAction has this id, other than the
            // effect being validated. Example: if action 12 is linked to card 5 and action 14 now
            // links to card 5, action 12 matches and this throws, while revalidating action 12
            // itself passes. When effectedActionId is null, Id != null holds for every action, so
            // any existing link fails.
            if (fixture.ActionLog.Any(gameAction => gameAction is IEffect {CausedAction.Id: var causedId} && causedId == causedActionId && gameAction.Id != effectedActionId))
            {
                throw ErrorCodes.CausableAction.EffectActionAlreadyHasLink.Exception(Resources.CausedByCardValidation_Validate_Given_action_is_already_linked_to_another_action__Only_single_link_is_supported_);
            }
        }

        public static void ValidateEffectActionHasNoLink(Fixture fixture, int effectedActionId)
        {
            // Throws only when the target is an IEffect already holding a CausedAction; actions
            // that are not effects pass.
            if (fixture.ActionLog.GetGameAction(effectedActionId) is IEffect { CausedAction: { } })
            {
                throw ErrorCodes.CausableAction.EffectActionIsAlreadyLinked.Exception(Resources.CausedByActionValidations_ValidateCausedByard_Cannot_execute_this_command_for_linked_action);
            }
        }
    }
}
