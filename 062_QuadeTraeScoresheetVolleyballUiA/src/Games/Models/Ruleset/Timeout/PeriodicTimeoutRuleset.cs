/*
 * Automatic timeout rule of a ruleset: whether it applies, its type and optional duration, the
 * kind of frequency used, the point values that trigger it, whether it repeats, whether it also
 * runs in a tiebreak, and whether it requires that no other timeouts were called.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.Timeout;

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

    [DataMember(Name = "frequencyPoints")]
    public List<int> FrequencyPoints { get; set; }

    [DataMember(Name = "isRecurring")]
    public bool IsRecurring { get; set; }

    [DataMember(Name = "isEnabledOnTiebreak")]
    public bool IsEnabledOnTiebreak { get; set; }

    [DataMember(Name = "requiresNoOtherTimeoutsCalled")]
    public bool RequiresNoOtherTimeoutsCalled { get; set; }
}
