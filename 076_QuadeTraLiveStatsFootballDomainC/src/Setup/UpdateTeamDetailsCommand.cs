using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Setup
{
    /// <summary>
    /// Represents the request to update the team details for a given match.
    /// </summary>
    [DataContract]
    public class UpdateTeamDetailsCommand : GameSetupCommandBase
    {
        /// <summary>
        /// Both teams are required; the null! only covers the span before deserialization.
        /// </summary>
        [DataMember(IsRequired = true, Name = "teamOne")]
        public TeamDetails TeamOne { get; set; } = null!;

        [DataMember(IsRequired = true, Name = "teamTwo")]
        public TeamDetails TeamTwo { get; set; } = null!;
    }
}
