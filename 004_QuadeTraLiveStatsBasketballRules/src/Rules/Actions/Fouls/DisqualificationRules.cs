/*
 * Holds the array of disqualification rules as the one serialized member of this contract.
 */
namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    [ExcludeFromCodeCoverage]
    [DataContract]
    public sealed record DisqualificationRules
    {
        [DataMember]
        public required DisqualificationRule[] Rules { get; init; }
    }
}
