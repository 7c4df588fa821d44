/*
 * A serializable team record for the warehouse live stream holds the team number, detail, players
 * and coaching staff, with members that have no value left out of the output. Clone produces a
 * copy that can be changed without touching the source team. The update methods set each player's
 * starter and on-court flags from collections of player ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts
{
    [DataContract]
    public class Team
    {
        [DataMember(IsRequired = true, Name = "teamNumber")]
        public int TeamNumber { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "detail")]
        public Detail Detail { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "players")]
        public Player[] Players { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "coach")]
        public PersonInfo Coach { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "assistcoach1")]
        public PersonInfo Assistcoach1 { get; set; }

        [DataMember(EmitDefaultValue = false, Name = "assistcoach2")]
        public PersonInfo Assistcoach2 { get; set; }

        /// <summary>
        /// Detail and Players start non-null, so a new team can go straight into the update loops
        /// below, which read Players without a null check.
        /// </summary>
        public Team()
        {
            Detail = new Detail();
            Players = new Player[0];
        }

        /// <summary>
        /// Detail, each player and each coach are cloned, and the players are reordered by
        /// ShirtNumber in the copy; a null Players becomes an empty array, while a null Detail or
        /// coach stays null.
        /// </summary>
        public Team Clone()
        {
            return new Team
            {
                TeamNumber = TeamNumber,
                Detail = Detail?.Clone(),
                Players = Players?.Select(p => p.Clone())
                    .OrderBy(p => p.ShirtNumber)
                    .ToArray() ?? new Player[0],
                Coach = Coach?.Clone(),
                Assistcoach1 = Assistcoach1?.Clone(),
                Assistcoach2 = Assistcoach2?.Clone()
            };
        }

        /// <summary>
        /// Every player is both a starter and on court exactly when its id is in starters; all
        /// other players have both flags cleared. starters must not be null.
        /// </summary>
        public void ResetOnCourtStarters(ICollection<int> starters)
        {
            foreach (var player in Players)
            {
                var isStarter = starters.Contains(player.PlayerId);
                player.IsStarter = isStarter;
                player.IsOnCourt = isStarter;
            }
        }

        /// <summary>
        /// Only IsStarter changes here, so on-court state is kept, unlike ResetOnCourtStarters.
        /// </summary>
        public void UpdateStarters(ICollection<int> starters)
        {
            foreach (var player in Players)
            {
                player.IsStarter = starters.Contains(player.PlayerId);
            }
        }

        /// <summary>
        /// Only IsOnCourt changes; a player whose id is missing from the collection is marked off
        /// court.
        /// </summary>
        public void UpdatePlayersOnCourt(ICollection<int> playerOnCourtIds)
        {
            foreach (var player in Players)
            {
                player.IsOnCourt = playerOnCourtIds.Contains(player.PlayerId);
            }
        }
    }
}
