using System;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Football.Domain.Events.Setup;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event triggered when the kick off team has been chosen.</summary>
    [DataContract]
    public class KickOffTeamChosenEvent : PhasePreStartEvent
    {
        /// <summary>Gets or sets the UTC time at which the event occurred in the real world.</summary>
        /// <value>The actual time UTC.</value>
        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }

        /// <summary>Gets or sets the kick off team.</summary>
        /// <value>The kick off team.</value>
        [DataMember(Name = "kickOffTeam")]
        public TeamId KickOffTeam { get; set; }
    }
}
