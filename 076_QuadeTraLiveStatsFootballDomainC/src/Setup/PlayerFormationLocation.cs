/*
 * One slot of a TeamFormation: a playing position whose player and location may both be null.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    [DataContract]
    public class PlayerFormationLocation
    {
        [DataMember(Name = "playerId")]
        public int? PlayerId { get; set; }

        [DataMember(Name = "location")]
        public Location? Location { get; set; }

        [DataMember(Name = "position")]
        public PlayingPosition Position { get; set; }
    }
}
