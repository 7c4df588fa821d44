using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
    /// <summary>Represents the location of a player in a formation.</summary>
    [DataContract]
    public class PlayerFormationLocation
    {
        /// <summary>Gets or sets the player identifier.</summary>
        /// <value>The player identifier.</value>
        [DataMember(Name = "playerId")]
        public int? PlayerId { get; set; }

        /// <summary>Gets or sets the location.</summary>
        /// <value>The location.</value>
        [DataMember(Name = "location")]
        public Location Location { get; set; }

        /// <summary>Gets or sets the playing position.</summary>
        /// <value>The playing position.</value>
        [DataMember(Name = "position")]
        public PlayingPosition Position { get; set; }

        /// <summary>Initializes a new instance of the <see cref="PlayerFormationLocation"/> class.</summary>
        public PlayerFormationLocation()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="PlayerFormationLocation"/> class.</summary>
        /// <param name="playerId">The player identifier.</param>
        /// <param name="location">The location.</param>
        /// <param name="position">The playing position.</param>
        public PlayerFormationLocation(int? playerId, Location location, PlayingPosition position)
        {
            // A null PlayerId is allowed, so a formation slot can hold a location and position
            // with no player assigned yet.
            this.PlayerId = playerId;
            this.Location = location;
            this.Position = position;
        }
    }
}
