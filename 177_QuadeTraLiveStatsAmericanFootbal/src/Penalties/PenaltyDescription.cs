using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties
{
    /// <summary>
    /// One penalty of a league's PenaltyRules, with its settings for offense and defense; the
    /// rules-side twin of the event model GameSetup.Models.PenaltyDescription that 178 maps into it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "AmericanFootball.Events")]
    public record PenaltyDescription
    {
        public PenaltyReason Reason { get; init; }

        public string Title { get; init; }

        public string Abbreviation { get; init; }

        public bool FrequentlyUsed { get; init; }

        public PenaltyTeamConfig OffenseConfig { get; init; }

        public PenaltyTeamConfig DefenseConfig { get; init; }

        /// <summary>
        /// Only relevant when PenaltyRules.EnforcementSpotsConfigured is true.
        /// </summary>
        public PenaltyEnforcementSpots EnforcementSpots { get; init; }

        public PenaltyScope PenaltyScope { get; init; }
    }
}
