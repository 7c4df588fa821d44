/*
 * Describes one roster player with serialized names taken from the DataMember attributes, and
 * inherits the first and last name from Person.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// A player of a team's roster, as TeamPlayersUpdatedEvent carries it.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class Player : Person
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "jerseyNumber")]
        public string JerseyNumber { get; set; }

        [DataMember(Name = "position")]
        public PlayerPosition Position { get; set; }

        /// <summary>
        /// Nullable, so a player may have no line at all.
        /// </summary>
        [DataMember(Name = "lineup")]
        public Lineup? Lineup { get; set; }

        [DataMember(Name = "active")]
        public bool Active { get; set; }

        [DataMember(Name = "participated")]
        public bool Participated { get; set; }

        [DataMember(Name = "seasonStatistics")]
        public PlayerStatistics SeasonStatistics { get; set; }

        [DataMember(Name = "playerRole")]
        public PlayerRole? PlayerRole { get; set; }

        public Player Copy()
        {
            // MemberwiseClone is a shallow copy, so the copy shares the same SeasonStatistics
            // instance and changing its counts changes both players.
            return (Player)MemberwiseClone();
        }
    }
}
