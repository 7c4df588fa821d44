/*
 * Rebuilds a team formation after the starting line-up changes, keeping each returning starter in
 * the slot they already held. ChangePlayersAccordingToExistingPositions walks the old locations,
 * empties slots whose player is no longer starting, and passes the leftover starters to
 * AssignPlayers. That helper first places players with a known position through
 * TryAssignPlayerToFormation, which matches the goalkeeper, defender, midfielder or attacker group
 * against empty slots. It then drops everyone else into empty slots in list order. The new
 * locations go back through the old formation's ChangeLocations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Football.Domain.Setup
{
    internal static class FormationAssigner
    {
        public static TeamFormation ChangePlayersAccordingToExistingPositions(IEnumerable<Player> newStarters, TeamFormation oldFormation)
        {
            // Keyed by player id so each old slot can claim its player with one lookup; a repeated
            // id among the new starters makes ToDictionary throw.
            var updatedPlayers = newStarters.ToDictionary(p => p.Id, p => p);
            
            var playerLocations = new List<PlayerFormationLocation>(oldFormation.PlayerLocations.Count);
            
            foreach (var location in oldFormation.PlayerLocations)
            {
                if (location.PlayerId is null)
                {
                    playerLocations.Add(location);
                    continue;
                }

                // Remove both tests and claims the player: a returning starter keeps this slot and
                // leaves the dictionary, so only newcomers reach AssignPlayers. Example: slots
                // holding players 1 and 2 with starters {1, 5} become slot 1 and an empty slot,
                // leaving player 5 to place.
                int? playerId = updatedPlayers.Remove(location.PlayerId.Value)
                    ? location.PlayerId.Value
                    : null;

                playerLocations.Add(new PlayerFormationLocation(playerId, location.Location, location.Position));
            }

            AssignPlayers(playerLocations, updatedPlayers.Values);

            return oldFormation.ChangeLocations(playerLocations);

            static void AssignPlayers(ICollection<PlayerFormationLocation> formationLocations, ICollection<Player> players)
            {
                var unassignedPlayers = new List<Player>();

                // Splits players by whether a position is known. The true group is placed first,
                // so position matching gets the empty slots before the other players fill them in
                // order.
                var playerLookup = players.ToLookup(k => k.Position is not null, e => e);

                foreach (var player in playerLookup[true])
                {
                    if (!TryAssignPlayerToFormation(player, formationLocations))
                    {
                        unassignedPlayers.Add(player);
                    }
                }

                foreach (var player in unassignedPlayers.Concat(playerLookup[false]))
                {
                    // Takes the first empty slot in list order; when none is left the
                    // null-conditional call does nothing and the player stays out of the
                    // formation.
                    formationLocations.FirstOrDefault(p => p.PlayerId is null)?.ChangePlayer(player.Id);
                }
            }
        }
        
        private static bool TryAssignPlayerToFormation(Player player, IEnumerable<PlayerFormationLocation> formationLocations)
        {
            // Defaults to matching nothing, so a player whose position falls in none of the four
            // groups returns false and is placed later by order alone.
            Func<PlayerFormationLocation, bool> filter = _ => false;
            
            if (IsGoalKeeperPosition(player.Position))
            {
                filter = l => IsGoalKeeperPosition(l.Position);
            }

            if (IsDefenderPosition(player.Position))
            {
                filter = l => IsDefenderPosition(l.Position);
            }

            if (IsMidfielderPosition(player.Position))
            {
                filter = l => IsMidfielderPosition(l.Position);
            }

            if (IsAttackerPosition(player.Position))
            {
                filter = l => IsAttackerPosition(l.Position);
            }

            var playerLocation = formationLocations.Where(p => p.PlayerId is null).FirstOrDefault(filter);

            if (playerLocation is null)
            {
                return false;
            }

            playerLocation.ChangePlayer(player.Id);

            return true;
        }

        private static bool IsGoalKeeperPosition(PlayingPosition? position) =>
            position == PlayingPosition.GoalKeeper;

        private static bool IsDefenderPosition(PlayingPosition? position) =>
            position.In(
                PlayingPosition.LeftBack,
                PlayingPosition.CenterBack,
                PlayingPosition.RightBack,
                PlayingPosition.LeftWingBack,
                PlayingPosition.Defender,
                PlayingPosition.RightWingBack
            );

        private static bool IsMidfielderPosition(PlayingPosition? position) =>
            position.In(
                PlayingPosition.LeftMidfield,
                PlayingPosition.RightMidfield,
                PlayingPosition.CenterAttackingMidfield,
                PlayingPosition.CenterMidfield,
                PlayingPosition.CenterDefensiveMidfield,
                PlayingPosition.Midfielder
            );

        private static bool IsAttackerPosition(PlayingPosition? position) =>
            position.In(
                PlayingPosition.LeftWinger,
                PlayingPosition.Striker,
                PlayingPosition.Forward,
                PlayingPosition.RightWinger,
                PlayingPosition.Forward,
                PlayingPosition.Striker
            );
    }
}
