namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    /// <summary>
    /// Defines the field rules.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "AmericanFootball.Events")]
    public record FieldRules
    {
        /// <summary>
        /// Gets a value indicating whether setting the yards for end zone possession is allowed.
        /// </summary>
        public bool IsEndZoneYardSelectionAllowed { get; init; }

        /// <summary>
        /// Gets the number of yards from the goal line to the center line.
        /// </summary>
        public int CenterLineYards { get; init; }

        /// <summary>
        /// Gets the length of an end zone in yards.
        /// </summary>
        public int EndZoneLengthYards { get; init; }

        /// <summary>
        /// Gets the field length in yards.
        /// </summary>
        public int FieldLengthYards { get; init; }
    }
}
