/*
 * Immutable data-contract record of a league's snap settings. Members left at their default (the
 * zero enum value or false) are omitted when serialized and read back as that default.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;

[DataContract(Namespace = "AmericanFootball.Events")]
[ExcludeFromCodeCoverage]
public record SnapRules
{
    /// <summary>
    /// Fumble type during a snap.
    /// </summary>
    [DataMember(EmitDefaultValue = false)]
    public SnapFumbleType FumbleType { get; init; }

    [DataMember(EmitDefaultValue = false)]
    public bool IsSnapperSelectionAvailable { get; init; }

    [DataMember(EmitDefaultValue = false)]
    public bool IsFumbledSnapPlayerAvailable { get; init; }
}
