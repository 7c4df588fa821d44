/*
 * Immutable outcome of a disqualification check: reason, notation and the triggering foul's Id,
 * with None as the shared no-disqualification value.
 */
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;


    namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

public sealed record DisqualificationResult
{
    public static DisqualificationResult None { get; } = new()
    {
        Reason = Rulesets.Rules.Actions.Fouls.EjectionReason.None,
        Notation = FoulNotation.None,
        FoulId = null
    };

    public required Rulesets.Rules.Actions.Fouls.EjectionReason Reason { get; init; }

    public required FoulNotation Notation { get; init; }

    public int? FoulId { get; init; }

    /// <summary>
    /// Only Reason decides this, and Notation and FoulId are not consulted.
    /// </summary>
    public bool IsDisqualified => Reason != Rulesets.Rules.Actions.Fouls.EjectionReason.None;
}
