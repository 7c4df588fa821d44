using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
    /// <summary>Represents a game official.</summary>
    [DataContract]
    public class Official : Person
    {
        /// <summary>Gets or sets the type of the official.</summary>
        /// <value>The type.</value>
        [DataMember(Name = "type")]
        public OfficialType Type { get; set; }
    }
}
