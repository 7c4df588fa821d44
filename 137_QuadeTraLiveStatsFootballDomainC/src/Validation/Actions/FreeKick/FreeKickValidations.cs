/*
 * Holds the free kick rules shared by the edit and insert validations. ValidateReason matches the
 * reason against which player ids are present. ValidatePlayers checks that each present id is an
 * active player on its own side. Both throw on the first broken rule and return normally
 * otherwise.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Shared.Exceptions;
using System;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.FreeKick
{
    public static class FreeKickValidations
    {
        /// <summary>
        /// The rules per reason are these. Null has no rule. Foul needs both the suffered and the
        /// committed player. Offence needs the committed player and allows a suffered one. Offside
        /// allows neither. Handball needs the committed player and forbids a suffered one. For
        /// example, Foul with suffered player 10 and no committed player passes the first test and
        /// fails on the committed one.
        /// </summary>
        public static void ValidateReason(FreeKickReason? reason, int? sufferedPlayerId, int? committedPlayerId)
        {
            switch (reason)
            {
                case null:
                    break;
                case FreeKickReason.Foul:
                    // Suffered is tested before committed, so a Foul missing both players reports
                    // the suffered error.
                    if (!sufferedPlayerId.HasValue)
                    {
                        throw ErrorCodes.FreeKick.FreeKickWithFoulMustContainPlayerWhoSuffered.Exception(Resources.Fixture_Free_kick_with_foul_must_contain_player_who_suffered);
                    }
                    if (!committedPlayerId.HasValue)
                    {
                        throw ErrorCodes.FreeKick.FreeKickWithFoulMustContainPlayerWhoCommited.Exception(Resources.Fixture_Free_kick_with_foul_must_contain_player_who_committed_the_foul);
                    }
                    break;
                case FreeKickReason.Offence:
                    if (!committedPlayerId.HasValue)
                    {
                        throw ErrorCodes.FreeKick.FreeKickWithOffenceMustContainPlayerWhoCommited.Exception(Resources.Fixture_Free_kick_with_offence_must_contain_player_who_committed_the_offence);
                    }
                    break;
                case FreeKickReason.Offside:
                    if (committedPlayerId.HasValue || sufferedPlayerId.HasValue)
                    {
                        throw ErrorCodes.FreeKick.FreeKickWithOffsideMustNotContainAnyPlayer.Exception(Resources.Fixture_Free_kick_with_offside_should_not_contain_any_players_related_to_it);
                    }
                    break;
                // Handball forbids a suffered player, unlike Foul.
                case FreeKickReason.Handball:
                    if (!committedPlayerId.HasValue || sufferedPlayerId.HasValue)
                    {
                        throw ErrorCodes.FreeKick.HandCancelMustContainPlayerWhoPlayedHand.Exception(Resources.FreeKickValidations_ValidateReason_Free_kick_must_contain_only_player_who_played_the_hand_);
                    }
                    break;
                // Any enum value outside the handled cases, such as an integer cast to
                // FreeKickReason, throws ArgumentOutOfRangeException instead of passing unchecked.
                default:
                    throw new ArgumentOutOfRangeException(nameof(reason), reason, $"Unexpected free kick reason value encountered: {reason}.");
            }
        }

        /// <summary>
        /// The suffered player is checked on the awarded team and the committed player on its
        /// opponent. For example, if team A is awarded, suffered player 10 must be active in A and
        /// committed player 4 active in A's opponent. Null ids are skipped, so a reasonless,
        /// player-free kick passes.
        /// </summary>
        public static void ValidatePlayers(Fixture fixture, TeamId teamAwardedWithFreeKickId, int? sufferedPlayerId, int? committedPlayerId)
        {
            var teamAwardedWithFreeKick = fixture.GetTeam(teamAwardedWithFreeKickId);
            if (sufferedPlayerId.HasValue)
            {
                teamAwardedWithFreeKick.ValidatePlayerIsActive(sufferedPlayerId.Value);
            }
            if (committedPlayerId.HasValue)
            {
                teamAwardedWithFreeKick.Opponent.ValidatePlayerIsActive(committedPlayerId.Value);
            }
        }
    }
}
