/*
 * Describes one kind of manual timeout; Duration and Count are nullable, so either may be left
 * unset.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Timeout;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.Timeout;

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
