/*
 * Holds three betting-related flags as a serializable contract. Each flag goes out under the
 * camel-case name in its DataMember attribute, and an unset flag serializes as false.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class BettingFeatures
    {
        [DataMember(Name = "isRisksEnabled")]
        public bool IsRisksEnabled { get; set; }

        [DataMember(Name = "isGameEndConfirmationRequired")]
        public bool IsGameEndConfirmationRequired { get; set; }

        [DataMember(Name = "isGameActionConfirmationRequired")]
        public bool IsGameActionConfirmationRequired { get; set; }
    }
}
