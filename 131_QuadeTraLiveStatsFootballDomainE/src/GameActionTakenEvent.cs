using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// The time and place an action (for example a corner or free kick) was taken.
    /// </summary>
    [DataContract]
    public class GameActionTakenEvent : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }

        [DataMember(Name = "gameTime")]
        public GameTime GameTime { get; set; }

        [DataMember(Name = "location")]
        public Location Location { get; set; }
    }
}
