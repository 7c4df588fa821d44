/*
 * Shot rules extend CourtRules, adding a required shot configuration serialized as a data contract
 * member.
 */
namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Shots
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    [ExcludeFromCodeCoverage]
    [DataContract]
    public sealed record ShotRules : CourtRules
    {
        [DataMember]
        public required ShotConfiguration Configuration { get; init; }
    }
}
