/*
 * Configures a timeout triggered by the score rather than called by a team. FrequencyPoints holds
 * the score values that trigger it, and FrequencyType says whether they are read as a point
 * reached or a point sum reached. Further flags cover recurrence, tiebreak sets and whether other
 * timeouts must not have been called.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Timeout;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.Timeout;

[DataContract]
public class PeriodicTimeoutRuleset
{
    [DataMember(Name = "isEnabled")]
    public bool IsEnabled { get; set; }

    [DataMember(Name = "type")]
    public TimeoutType Type { get; set; }

    [DataMember(Name = "duration")]
    public int? Duration { get; set; }

    [DataMember(Name = "frequencyType")] 
    public TimeoutFrequencyType FrequencyType { get; set; }
    
    /// <summary>
    /// A list, so several trigger points can be configured; it may also be null if absent when
    /// deserialized.
    /// </summary>
    [DataMember(Name = "frequencyPoints")]
    public List<int> FrequencyPoints { get; set; }
    
    [DataMember(Name = "isRecurring")]
    public bool IsRecurring { get; set; }
    
    [DataMember(Name = "isEnabledOnTiebreak")]
    public bool IsEnabledOnTiebreak { get; set; }
    
    [DataMember(Name = "requiresNoOtherTimeoutsCalled")]
    public bool RequiresNoOtherTimeoutsCalled { get; set; }
}

/// <summary>
/// Chooses how the values in FrequencyPoints are matched against the score.
/// </summary>
[DataContract]
public enum TimeoutFrequencyType
{
    [EnumMember(Value = "onPointReached")]
    OnPointReached = 0,
    [EnumMember(Value = "onPointSumReached")]
    OnPointSumReached = 1
}
