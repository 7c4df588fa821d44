namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the betting features.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "AmericanFootball.Events")]
    public record BettingFeatures
    {
        /// <summary>
        /// Gets a value indicating whether risks is enabled.
        /// </summary>
        public bool IsRisksEnabled { get; init; }

        /// <summary>
        /// Gets a value indicating whether game end confirmation is required.
        /// </summary>
        public bool IsGameEndConfirmationRequired { get; init; }

        /// <summary>
        /// Gets a value indicating whether game action confirmation is required.
        /// </summary>
        public bool IsGameActionConfirmationRequired { get; init; }
    }
}
