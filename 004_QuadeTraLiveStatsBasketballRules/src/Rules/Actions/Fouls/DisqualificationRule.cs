/*
 * Links the criteria that trigger a disqualification to the ejection reason recorded, with an
 * optional foul notation.
 */
namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;
    using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;

    [ExcludeFromCodeCoverage]
    [DataContract]
    public sealed record DisqualificationRule
    {
        [DataMember]
        public required DisqualificationCriterion[] Criteria { get; init; }

        [DataMember]
        public required EjectionReason Reason { get; init; }

        /// <summary>
        /// Not required, so initializers may omit it, leaving the enum's default value.
        /// </summary>
        [DataMember]
        public FoulNotation Notation { get; init; } = default;
    }
}
