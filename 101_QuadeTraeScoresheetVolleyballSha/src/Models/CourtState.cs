/*
 * Holds a snapshot of one gameset's court: which team served first and which is serving, each
 * team's serving position, a map from position to player id per team, the team on the left side
 * and a possession count. The serving player ids are worked out on every read by looking up the
 * current serving position in that team's map, so they follow changes to either value. Equality
 * compares every stored field, including both player maps. Copy builds new dictionaries, so
 * changing a copy's lineup leaves the original untouched.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models
{

    public class CourtState : IEquatable<CourtState>
    {
        public int GamesetNumber { get; set; }
        public TeamId? FirstServingTeamId { get; set; }
        public TeamId? ServingTeamId { get; set; }

        public int TeamOneServingPosition { get; set; }
        /// <summary>
        /// Null when the serving position has no entry in TeamOnePlayers, for example position 3
        /// while the map is still empty.
        /// </summary>
        public long? TeamOneServingPlayerId => GetServingPlayerId(TeamOnePlayers, TeamOneServingPosition);

        public int TeamTwoServingPosition { get; set; }
        /// <summary>
        /// Same lookup as team one, against the team two map and position.
        /// </summary>
        public long? TeamTwoServingPlayerId => GetServingPlayerId(TeamTwoPlayers, TeamTwoServingPosition);

        // Dictionary with a key of serving position and a value of playerId
        public Dictionary<int, long> TeamOnePlayers { get; set; }

        // Dictionary with a key of serving position and a value of playerId
        public Dictionary<int, long> TeamTwoPlayers { get; set; }

        public TeamId TeamOnLeft { get; set; }
        public int PossessionCount { get; set; }

        /// <summary>
        /// Both maps start empty so Count, ContainsValue and TryGetValue never meet a null map;
        /// serving positions start at 0.
        /// </summary>
        public CourtState()
        {
            TeamOnePlayers = new Dictionary<int, long>();
            TeamTwoPlayers = new Dictionary<int, long>();
        }

        public bool Equals(CourtState? other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (other == null)
            {
                return false;
            }

            // The derived serving player ids are not compared because they follow from the maps
            // and positions. SequenceEqual checks key/value pairs in enumeration order, not as an
            // unordered set.
            return GamesetNumber == other.GamesetNumber && FirstServingTeamId == other.FirstServingTeamId
                                                        && ServingTeamId == other.ServingTeamId
                                                        && TeamOneServingPosition == other.TeamOneServingPosition
                                                        && TeamTwoServingPosition == other.TeamTwoServingPosition
                                                        && TeamOnePlayers.SequenceEqual(other.TeamOnePlayers)
                                                        && TeamTwoPlayers.SequenceEqual(other.TeamTwoPlayers)
                                                        && TeamOnLeft == other.TeamOnLeft
                                                        && PossessionCount == other.PossessionCount;
        }

        /// <summary>
        /// Scans the values of both maps, so it cannot tell which team the player is on.
        /// </summary>
        public bool IsPlayerOnCourt(long playerId)
        {
            return TeamOnePlayers.ContainsValue(playerId) || TeamTwoPlayers.ContainsValue(playerId);
        }

        /// <summary>
        /// True only when a serving team is set and each side holds exactly the ruleset's
        /// players-on-court count; a short lineup and an oversized one both return false.
        /// </summary>
        public bool IsFull()
        {
            return ServingTeamId.HasValue
                   && TeamOnePlayers.Count == GameRuleset.Ruleset.Player.PlayersOnCourt
                   && TeamTwoPlayers.Count == GameRuleset.Ruleset.Player.PlayersOnCourt;
        }

        /// <summary>
        /// TryGetValue lets a missing position give null rather than throw.
        /// </summary>
        private static long? GetServingPlayerId(Dictionary<int, long> players, int servingPlayerPosition)
        {
            return players.TryGetValue(servingPlayerPosition, out var playerId) ? playerId : null;
        }

        [ExcludeFromCodeCoverage]
        public CourtState Copy()
        {
            // Keys and values are copied pair by pair into new dictionaries; the other fields are
            // value types.
            return new CourtState
            {
                GamesetNumber = GamesetNumber,
                FirstServingTeamId = FirstServingTeamId,
                ServingTeamId = ServingTeamId,
                TeamOneServingPosition = TeamOneServingPosition,
                TeamTwoServingPosition = TeamTwoServingPosition,
                TeamOnePlayers = TeamOnePlayers.ToDictionary(x => x.Key, x => x.Value),
                TeamTwoPlayers = TeamTwoPlayers.ToDictionary(x => x.Key, x => x.Value),
                TeamOnLeft = TeamOnLeft,
                PossessionCount = PossessionCount
            };
        }
    }
}
