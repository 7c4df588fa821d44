/*
 * Holds the capture state for each stats type, plus an optional GameTime recording when that
 * status last changed.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class StatsCaptureStatus
    {
        [DataMember(Name = "statsCaptureStates", IsRequired = true)]
        public StatsCaptureState[] StatsCaptureStates { get; set; }
        
        [DataMember(Name = "lastUpdated")]
        public GameTime LastUpdated { get; set; }
    }
}
