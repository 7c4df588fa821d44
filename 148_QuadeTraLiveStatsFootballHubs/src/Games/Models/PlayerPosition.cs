/*
 * A value type pairing a player id with a playing position; as a struct it is copied on
 * assignment.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public struct PlayerPosition
    {
        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; set; }

        [DataMember(IsRequired = true, Name = "position")]
        public PlayingPosition Position { get; set; }
    }
}
