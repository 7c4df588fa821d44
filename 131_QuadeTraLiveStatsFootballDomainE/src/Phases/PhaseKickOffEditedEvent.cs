using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event triggered when a kicked off has been edited.</summary>
    [DataContract]
    public class PhaseKickOffEditedEvent : GameActionEvent
    {
        /// <summary>
        ///     Gets or sets the kick off team.
        /// </summary>
        /// <value>The kick off team.</value>
        [DataMember(Name = "kickOffTeam")]
        public TeamId KickOffTeam { get; set; }

        /// <summary>Gets or sets the timer period.</summary>
        /// <value>The timer period.</value>
        [DataMember(Name = "gameTime")]
        public GameTime GameTime { get; set; }

        /// <summary>
        ///     Gets or sets the edit time of the original kick off.
        /// </summary>
        /// <value>The edit time.</value>
        [DataMember(Name = "editTimeUtc")]
        public DateTime EditTimeUtc { get; set; }
    }
}
