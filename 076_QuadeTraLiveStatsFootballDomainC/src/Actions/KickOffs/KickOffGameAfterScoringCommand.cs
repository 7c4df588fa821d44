/*
 * In-game command whose scoring action id is required. Because the id is a non-nullable int, it
 * can never be null here.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

[DataContract]
public class KickOffGameAfterScoringCommand : InGameCommandBase
{
    [DataMember(Name = "scoringActionId", IsRequired = true)]
    public int ScoringActionId { get; set; }
}
