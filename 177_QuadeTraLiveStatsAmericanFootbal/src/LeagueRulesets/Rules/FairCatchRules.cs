namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the fair catch rules.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "AmericanFootball.Events")]
    public record FairCatchRules
    {
        /// <summary>
        /// Gets the yards for a fair catch.
        /// </summary>
        public int Yards { get; init; }

        /// <summary>
        /// Gets the value indicating whether the fair catch is treated as a touchback.
        /// </summary>
        public bool IsTreatedAsTouchback { get; init; }
    }
}
