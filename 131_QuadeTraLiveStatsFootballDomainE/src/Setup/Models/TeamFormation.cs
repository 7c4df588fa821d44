using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
    /// <summary>Represents the formation of a team.</summary>
    [DataContract]
    public class TeamFormation
    {
        /// <summary>Gets or sets the player locations.</summary>
        /// <value>The player locations.</value>
        [DataMember(Name = "playerLocations")]
        public PlayerFormationLocation[] PlayerLocations { get; set; }

        /// <summary>
        /// Gets or sets the name of the formation.
        /// </summary>
        /// <value>
        /// The name of the formation.
        /// </value>
        [DataMember(Name = "name")]
        public string Name { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TeamFormation"/> class.
        /// </summary>
        public TeamFormation()
        {
            //Needed for WCF.
        }

        /// <summary>Initializes a new instance of the <see cref="TeamFormation"/> class.</summary>
        /// <param name="name">The name.</param>
        /// <param name="playerLocations">The player locations.</param>
        public TeamFormation(string name, IEnumerable<PlayerFormationLocation> playerLocations)
        {
            // The name is stored as given, and null is allowed.
            this.Name = name;
            // Null locations become an empty array, so PlayerLocations is never null after this
            // constructor. The parameterless constructor still leaves it null until
            // deserialization or a setter fills it.
            this.PlayerLocations = playerLocations?.ToArray() ?? System.Array.Empty<PlayerFormationLocation>();
        }
    }
}
