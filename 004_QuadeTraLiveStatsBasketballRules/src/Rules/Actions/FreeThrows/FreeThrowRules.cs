/*
 * Wraps the free-throw configuration as the single serialized member of the free-throw rules.
 */
namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.FreeThrows
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Serialization;

    [ExcludeFromCodeCoverage]
    [DataContract]
    public sealed record FreeThrowRules
    {
        [DataMember]
        public required FreeThrowConfiguration Configuration { get; init; }
    }
}
