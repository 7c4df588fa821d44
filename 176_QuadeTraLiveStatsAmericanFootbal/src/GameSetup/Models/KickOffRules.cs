/*
 * Serializable kickoff settings: two integer yard values, Yards and SafetyYards, written under
 * their DataMember names without validation.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class KickOffRules
    {
        [DataMember(Name = "yards")]
        public int Yards { get; set; }

        [DataMember(Name = "safetyYards")]
        public int SafetyYards { get; set; }
    }
}
