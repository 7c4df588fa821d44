/*
 * Describes one penalty type for game setup: its reason, display title and abbreviation, a
 * frequently-used flag, separate offense and defense settings, enforcement spots and scope.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class PenaltyDescription
    {
        [DataMember(Name = "reason")]
        public PenaltyReason Reason { get; set; }

        [DataMember(Name = "title")]
        public string Title { get; set; }

        [DataMember(Name = "abbreviation")]
        public string Abbreviation { get; set; }

        [DataMember(Name = "frequentlyUsed")]
        public bool FrequentlyUsed { get; set; }

        /// <summary>
        /// Offense and defense each get their own PenaltyTeamConfig, so yards, spot-foul and down
        /// handling can differ between the two sides.
        /// </summary>
        [DataMember(Name = "offenseConfig")]
        public PenaltyTeamConfig OffenseConfig { get; set; }

        [DataMember(Name = "defenseConfig")]
        public PenaltyTeamConfig DefenseConfig { get; set; }

        [DataMember(Name = "enforcementSpots")]
        public PenaltyEnforcementSpots EnforcementSpots { get; set; }

        [DataMember(Name = "penaltyScope")]
        public PenaltyScope PenaltyScope { get; set; }
    }
}
