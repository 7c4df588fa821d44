/*
 * Pairs one StatsType with its CaptureState; both are required when serialized.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class StatsCaptureState
    {
        [DataMember(Name = "statsType", IsRequired = true)]
        public StatsType StatsType { get; set; }

        [DataMember(Name = "state", IsRequired = true)]
        public CaptureState State { get; set; }
    }
}
