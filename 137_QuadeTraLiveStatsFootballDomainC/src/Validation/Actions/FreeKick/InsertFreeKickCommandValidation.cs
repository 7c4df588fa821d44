/*
 * Validates inserting a whole free kick. Period-break and insertion-time checks are typed on
 * FreeKickAction. The same link and reason rules as the edit validation follow. The shared
 * reason-to-player and active-player rules from FreeKickValidations come last.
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
    internal class InsertFreeKickCommandValidation : FootballCommandValidation<InsertFreeKickCommand>
    {
        public InsertFreeKickCommandValidation()
           : base()
        {
            AddValidation(new InsertIntoPeriodBreakValidation<FreeKickAction>());
            AddValidation(new InsertActionTimeValidation<FreeKickAction>());
            AddValidation((command, fixture) => ValidateCausableAction(command, fixture));
            AddValidation((command, fixture) => ValidateReasonAndPlayers(command, fixture));
        }


        /// <summary>
        /// The reason rules are called before the player lookup, so a reason/player mismatch is
        /// reported without resolving any team from the fixture.
        /// </summary>
        private static void ValidateReasonAndPlayers(InsertFreeKickCommand command, Fixture fixture)
        {
            FreeKickValidations.ValidateReason(command.GameAction.Reason, command.GameAction.SufferedPlayerId, command.GameAction.CommittedPlayerId);
            FreeKickValidations.ValidatePlayers(fixture, command.GameAction.TeamId, command.GameAction.SufferedPlayerId, command.GameAction.CommittedPlayerId);
        }

        /// <summary>
        /// Mirrors the edit validation's ValidateCausableAction, except that null goes to
        /// ValidateCardLink in place of an action id. A change to these rules in one copy leaves
        /// edit and insert inconsistent unless the other copy changes too.
        /// </summary>
        private static void ValidateCausableAction(InsertFreeKickCommand command, Fixture fixture)
        {
            // With a causing link, the kick must carry no reason and neither player. A linked kick
            // with reason Foul fails on the reason check before its players are looked at.
            if (command.GameAction.CausedByActionId.HasValue)
            {
                CausedAndEffectLinkValidations.ValidateCardLink(fixture, command.GameAction.CausedByActionId.Value, null, command.GameAction.GameTime, command.GameAction.TeamId);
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

                return;
            }

            // Without a causing link, a reason is mandatory, because
            // FreeKickValidations.ValidateReason accepts a null reason as valid.
            if (command.GameAction.Reason == null)
            {
                throw ErrorCodes.FreeKick.FreeKickMustContainReason.Exception(Resources.FreeKickValidations_ValidateReason_Free_kick_must_contain_reason);
            }
        }
    }
}
