/*
 * Recomputes a game action's on-court warning flags. It removes any existing PlayerNotOnCourt or
 * PlayerAlreadyOnCourt flag, then adds one back when the player's presence on court disagrees with
 * what the action expects.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal static class GameActionExtensions
    {
        public static ReadOnlySet<GameActionFlagDto> RecalculatePlayerOnCourtFlags(this GameAction gameAction)
        {
            // Actions without a player keep their flags untouched.
            if (!(gameAction is IGameActionWithPlayer actionWithPlayer))
            {
                return gameAction.Flags;
            }

            // Stale flags are removed first so that recalculating never stacks old and new
            // warnings; a null Flags stays null.
            var flags = gameAction.Flags?.Except(new[] { GameActionFlagDto.PlayerNotOnCourt, GameActionFlagDto.PlayerAlreadyOnCourt });

            if (gameAction.Team != null)
            {
                // Set the flag appropriately.

                if (actionWithPlayer.PlayerId.HasValue)
                {
                    var onCourtCalculation = gameAction.PlayersOnCourt[gameAction.Team.Id].Contains(actionWithPlayer.PlayerId.Value);
                    // For example, a player found on court whose action expects them off court
                    // gets PlayerAlreadyOnCourt.
                    if (onCourtCalculation != actionWithPlayer.PlayerShouldBeOnCourt)
                    {
                        // The set is created only on a mismatch, so null flags with no mismatch
                        // return null.
                        flags = flags ?? new ReadOnlySet<GameActionFlagDto>();

                        flags = flags.Add(
                            onCourtCalculation
                                ? GameActionFlagDto.PlayerAlreadyOnCourt
                                : GameActionFlagDto.PlayerNotOnCourt);
                    }
                }
            }

            return flags;
        }
    }
}
