using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// A player of a team's roster as set up for the game.
    /// </summary>
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class Player
    {
        [DataMember(Name = "id")]
        public long Id { get; set; }

        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "lastName")]
        public string LastName { get; set; }

        [DataMember(Name = "uniformNumber")]
        public string UniformNumber { get; set; }

        [DataMember(Name = "position")]
        public PlayerPosition? Position { get; set; }
    }
}
