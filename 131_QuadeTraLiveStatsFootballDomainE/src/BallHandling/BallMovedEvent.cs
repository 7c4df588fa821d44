using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.BallHandling
{
    /// <summary>
    /// The ball moved; Location is null when its position is not known.
    /// </summary>
    [DataContract]
    public class BallMovedEvent : InGameEvent
    {
        [DataMember(Name = "location")]
        public Location Location { get; set; }

        [DataMember(Name = "teamInPossession")]
        public TeamId TeamInPossession { get; set; }
    }
}
