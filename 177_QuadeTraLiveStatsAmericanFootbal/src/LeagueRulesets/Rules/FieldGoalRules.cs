using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules
{
    /// <summary>
    /// Defines the field goal rules.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [DataContract(Namespace = "AmericanFootball.Events")]
    public record FieldGoalRules
    {
        /// <summary>
        /// Gets the number of points awarded to a team for a field goal.
        /// </summary>
        public int Points { get; init; }
    }
}
