/*
 * Serializable fair-catch settings: one integer yard value and one flag, each emitted under the
 * name in its DataMember attribute.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class FairCatchRules
    {
        [DataMember(Name = "yards")]
        public int Yards { get; set; }

        [DataMember(Name = "isTreatedAsTouchback")]
        public bool IsTreatedAsTouchback { get; set; }
    }
}
