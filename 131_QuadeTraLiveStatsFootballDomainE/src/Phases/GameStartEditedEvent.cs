using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event triggered when a game start has been edited.</summary>
    [DataContract]
    public class GameStartEditedEvent : GameActionEvent
    {
        /// <summary>Gets or sets the edit time.</summary>
        /// <value>The game time.</value>
        [DataMember(Name = "editTimeUtc")]
        public DateTime EditTimeUtc { get; set; }

        /// <summary>Gets or sets the TeamId of the team that made the Game Start Event.</summary>
        /// <value>Gets or sets the TeamId of the team that made the Game Start Event</value>
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }
    }
}
