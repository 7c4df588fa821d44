using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// The statistics whose capture is unreliable from this point of the match.
    /// </summary>
    [DataContract]
    public class StatsCaptureStatusChangedEvent : InGameEvent
    {
        [DataMember(Name = "unreliableStats")]
        public StatsTypes UnreliableStats { get; set; }
    }
}
