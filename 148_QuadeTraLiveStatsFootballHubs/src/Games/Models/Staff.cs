using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    /// <summary>
    /// A team member that is not a player, told apart by its staff type.
    /// </summary>
    [DataContract]
    public class Staff : TeamMember
    {
        /// <summary>
        /// The type of team staff member
        /// </summary>
        [DataMember(Name = "type")]
        public StaffType Type { get; set; }
    }
}
