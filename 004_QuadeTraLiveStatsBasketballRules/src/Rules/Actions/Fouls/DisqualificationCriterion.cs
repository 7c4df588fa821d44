/*
 * A single disqualification condition: an array of foul subtypes paired with a count, both
 * serialized as data contract members.
 */
namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;

    [ExcludeFromCodeCoverage]
    [DataContract]
    public sealed record DisqualificationCriterion
    {
        /// <summary>
        /// Required, so any object initializer must supply the array.
        /// </summary>
        [DataMember]
        public required FoulSubtype[] FoulTypes { get; init; }

        [DataMember]
        public required int Count { get; init; }
    }
}
