using System.Runtime.Serialization;

using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    /// <summary>Event triggered when the team details are updated.</summary> 
    [DataContract]
    public class TeamDetailsUpdatedEvent : GameSetupUpdatedEvent
    {
        /// <summary>
        /// Gets or sets the <see cref="TeamDetails"/> of team one.
        /// </summary>
        /// <value>The <see cref="TeamDetails"/> of team one.</value>
        [DataMember(Name = "teamOne")]
        public TeamDetails TeamOne { get; set; }

        /// <summary>
        /// Gets or sets the <see cref="TeamDetails"/> of team two.
        /// </summary>
        /// <value>The <see cref="TeamDetails"/> of team two.</value>
        [DataMember(Name = "teamTwo")]
        public TeamDetails TeamTwo { get; set; }
    }
}
