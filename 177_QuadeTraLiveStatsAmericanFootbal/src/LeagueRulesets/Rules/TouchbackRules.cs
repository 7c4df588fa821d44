/*
 * Immutable data-contract record of a league's touchback yard settings. Either value left at zero
 * is omitted when serialized and reads back as zero.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;

[DataContract(Namespace = "AmericanFootball.Events")]
[ExcludeFromCodeCoverage]
public record TouchbackRules
{
    [DataMember(EmitDefaultValue = false)]
    public int Yards { get; init; }

    [DataMember(EmitDefaultValue = false)]
    public int KickOffYards { get; init; }
}
