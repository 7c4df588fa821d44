/*
 * One manual timeout rule: its timeout type plus an optional duration and count, which stay null
 * when the incoming data omits them.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.Timeout;

[DataContract]
public class ManualTimeoutRuleset
{
    [DataMember(Name = "type")]
    public TimeoutType Type { get; set; }

    [DataMember(Name = "duration")]
    public int? Duration { get; set; }

    [DataMember(Name = "count")]
    public int? Count { get; set; }
}
