/*
 * Immutable data-contract record of a league's timeout settings.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;

[DataContract(Namespace = "AmericanFootball.Events")]
[ExcludeFromCodeCoverage]
public record TimeoutRules
{
    /// <summary>
    /// Zero is omitted when serialized and comes back as zero.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    public int LimitPerHalf { get; init; }

    /// <summary>
    /// Null unless initialized, and omitted when null. Record equality compares this array by
    /// reference, not by contents.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    public TimeoutType[] AvailableTypes { get; init; } = default!;
}
