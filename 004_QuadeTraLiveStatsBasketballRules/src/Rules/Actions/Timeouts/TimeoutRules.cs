using QuadeTra.LiveStats.Basketball.Rulesets.Models;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Timeouts;

/// <summary>
/// Entity representing the TimeoutRules from the rules.
/// </summary>
[ExcludeFromCodeCoverage]
[DataContract]
public sealed record TimeoutRules
{
    /// <summary>
    /// Constructor for the clone operation.
    /// </summary>
    [SetsRequiredMembers]
    private TimeoutRules(TimeoutRules original)
    {
        // Every required member must be assigned here because SetsRequiredMembers hides their
        // absence from the compiler; a property left out would reach the clone with its default
        // value.
        MaxTimeoutsInPeriod1 = original.MaxTimeoutsInPeriod1;
        MaxTimeoutsInPeriod2 = original.MaxTimeoutsInPeriod2;
        MaxTimeoutsInPeriod3 = original.MaxTimeoutsInPeriod3;
        MaxTimeoutsInPeriod4 = original.MaxTimeoutsInPeriod4;
        MaxTimeoutsInHalf1 = original.MaxTimeoutsInHalf1;
        MaxTimeoutsInHalf2 = original.MaxTimeoutsInHalf2;
        // The per-period, per-half and overtime limits are all copied regardless of which counting
        // style is in use; the counting style decides which of them apply.
        MaxTimeoutsInOvertime = original.MaxTimeoutsInOvertime;
        // This flag is meaningful only alongside the counting style copied next; the two are kept
        // as separate rules but are read together.
        EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes = original.EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes;
        TimeoutCountingStyle = original.TimeoutCountingStyle;
        // The array is shared, so changing an element through the clone would also change it in
        // the original.
        AvailableTimeoutTypes = original.AvailableTimeoutTypes;
    }

    /// <summary>
    /// Default constructor.
    /// </summary>
    public TimeoutRules()
    {
    }

    /// <summary>
    /// Maximum number of timeouts that a team can call in basic periods 1.
    /// </summary>
    [DataMember]
    public required Rule<int> MaxTimeoutsInPeriod1 { get; init; }

    /// <summary>
    /// Maximum number of timeouts that a team can call in period 2.
    /// </summary>
    [DataMember]
    public required Rule<int> MaxTimeoutsInPeriod2 { get; init; }

    /// <summary>
    /// Maximum number of timeouts that a team can call in period 3.
    /// </summary>
    [DataMember]
    public required Rule<int> MaxTimeoutsInPeriod3 { get; init; }

    /// <summary>
    /// Maximum number of timeouts that a team can call in period 4.
    /// </summary>
    [DataMember]
    public required Rule<int> MaxTimeoutsInPeriod4 { get; init; }

    /// <summary>
    /// Maximum number of timeouts that a team can call in basic half 1.
    /// </summary>
    [DataMember]
    public required Rule<int> MaxTimeoutsInHalf1 { get; init; }

    /// <summary>
    /// Maximum number of timeouts that a team can call in basic half 2.
    /// </summary>
    [DataMember]
    public required Rule<int> MaxTimeoutsInHalf2 { get; init; }

    /// <summary>
    /// Maximum number of timeouts that a team can call in overtime.
    /// </summary>
    [DataMember]
    public required Rule<int> MaxTimeoutsInOvertime { get; init; }

    /// <summary>
    /// TRUE If one timeout may be deleted if not taken before the last two minutes of the game.
    /// This rule is used when the count style is set to Strict
    /// </summary>
    [DataMember]
    public required Rule<bool> EliminateOneTimeoutIfNotTakenUntilLastTwoMinutes { get; init; }

    /// <summary>
    /// Timeout counting style that determine if and how unused timeouts may be carried forward to following periods/halfs
    /// </summary>
    [DataMember]
    public required Rule<TimeoutCountingStyle> TimeoutCountingStyle { get; init; }

    /// <summary>
    /// List of timeout types defined for this code set
    /// </summary>
    [DataMember]
    public required Rule<TimeoutSubtype[]> AvailableTimeoutTypes { get; init; }
}
