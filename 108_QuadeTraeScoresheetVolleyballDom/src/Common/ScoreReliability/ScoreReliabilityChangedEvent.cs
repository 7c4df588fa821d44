/*
 * Records a change of score reliability as a single value serialized under the key
 * scoreReliabilityType; the parameterless constructor leaves it at its default.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.ScoreReliability;

[DataContract]
public class ScoreReliabilityChangedEvent : VolleyballEvent
{
    [DataMember(Name = "scoreReliabilityType")]
    public ScoreReliabilityType ScoreReliabilityType { get; set; }

    public ScoreReliabilityChangedEvent() { }

    public ScoreReliabilityChangedEvent(ScoreReliabilityType type)
    {
        ScoreReliabilityType = type;
    }
}
