/*
 * Game setup setting holding how many points a touchdown scores, serialized as points.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class TouchdownRules
    {
        [DataMember(Name = "points")]
        public int Points { get; set; }
    }
}
