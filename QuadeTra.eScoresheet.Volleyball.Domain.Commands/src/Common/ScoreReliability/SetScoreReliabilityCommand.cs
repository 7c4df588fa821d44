/*
 * Serializable command setting the score reliability type, held as a non-nullable value so the
 * command never carries null.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.ScoreReliability;

[DataContract]
public sealed class SetScoreReliabilityCommand : VolleyballCommand
{
    [DataMember(Name = "scoreReliabilityType")]
    public ScoreReliabilityType ScoreReliabilityType { get; set; }
}
