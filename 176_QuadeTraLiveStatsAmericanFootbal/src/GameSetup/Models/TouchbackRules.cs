/*
 * Game setup touchback settings: one yard value and a separate kickoff yard value, serialized as
 * yards and kickOffYards.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class TouchbackRules
    {
        [DataMember(Name = "yards")]
        public int Yards { get; set; }

        [DataMember(Name = "kickOffYards")]
        public int KickOffYards { get; set; }
    }
}
