/*
 * Validates editing a whole free kick. A free kick linked to a causing action must pass
 * ValidateCardLink and must carry no reason and no players. An unlinked free kick must have a
 * reason. Reason and players then go through the shared FreeKickValidations rules. Unlike
 * insertion, editing registers no phase, period-break or insertion-time check.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using System;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick
{
    internal class EditFreeKickCommandValidation : FootballCommandValidation<EditFreeKickCommand>
    {
        public EditFreeKickCommandValidation()
           : base()
        {
            AddValidation((command, fixture) => ValidateCausableAction(command, fixture));
            AddValidation((command, fixture) => ValidateReasonAndPlayers(command, fixture));
        }

        private static void ValidateReasonAndPlayers(EditFreeKickCommand command, Fixture fixture)
        {
            FreeKickValidations.ValidateReason(command.GameAction.Reason, command.GameAction.SufferedPlayerId, command.GameAction.CommittedPlayerId);
            FreeKickValidations.ValidatePlayers(fixture, command.GameAction.TeamId, command.GameAction.SufferedPlayerId, command.GameAction.CommittedPlayerId);
        }

        private static void ValidateCausableAction(EditFreeKickCommand command, Fixture fixture)
        {
            // For a linked free kick, the link is validated first. Then the reason, the committed
            // player and the suffered player are rejected in that order, so only the first present
            // field is reported.
            if (command.GameAction.CausedByActionId.HasValue)
            {
                // GameActionId is passed as the effect action id here, whereas the insert
                // validation passes null in this position.
                CausedAndEffectLinkValidations.ValidateCardLink(fixture, command.GameAction.CausedByActionId.Value, command.GameActionId, command.GameAction.GameTime, command.GameAction.TeamId);
                if (command.GameAction.Reason.HasValue)
                {
                    throw ErrorCodes.FreeKick.CannotAddFreeKickReasonLinkedWithCard.Exception(Resources.EditFreeKickCommandValidation_ValidateCardLink_Cannot_add_reason_for_free_kick_that_is_linked_with_a_card);
                }

                if (command.GameAction.CommittedPlayerId.HasValue)
                {
                    throw ErrorCodes.FreeKick.CannotAddCommitedPlayerLinkedWithCard.Exception(Resources.InsertFreeKickCommandValidation_ValidateCausableAction_Cannot_add_committed_player_for_free_kick_that_is_linked_with_a_card);
                }

                if (command.GameAction.SufferedPlayerId.HasValue)
                {
                    throw ErrorCodes.FreeKick.CannotAddSuffersPlayerLinkedWithCard.Exception(Resources.InsertFreeKickCommandValidation_ValidateCausableAction_Cannot_add_suffered_player_for_free_kick_that_is_linked_with_a_card);
                }

                // Returning here skips the reason requirement below. ValidateReason's null case
                // then lets the reasonless linked free kick pass.
                return;
            }

            // This point is reached only without a causing link. ValidateReason treats null as
            // valid, so this is where an unlinked free kick is required to have a reason.
            if (command.GameAction.Reason == null)
            {
                throw ErrorCodes.FreeKick.FreeKickMustContainReason.Exception(Resources.FreeKickValidations_ValidateReason_Free_kick_must_contain_reason);
            }
        }
    }
}
