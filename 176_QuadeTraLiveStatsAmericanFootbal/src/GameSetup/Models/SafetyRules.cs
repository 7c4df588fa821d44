/*
 * Game setup setting holding how many points a safety scores, serialized as points.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class SafetyRules
    {
        [DataMember(Name = "points")]
        public int Points { get; set; }
    }
}
