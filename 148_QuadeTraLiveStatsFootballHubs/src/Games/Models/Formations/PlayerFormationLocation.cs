/*
 * One player's slot in a formation: a PlayingPosition, a Location and a nullable player id, which
 * may be null when no player is assigned.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Formations
{
    [DataContract]
    public class PlayerFormationLocation
    {
        [DataMember(Name = "playerId")]
        public int? PlayerId { get; set; }

        [DataMember(Name = "location")]
        public Location Location { get; set; }

        [DataMember(Name = "position")]
        public PlayingPosition Position { get; set; }
    }
}
