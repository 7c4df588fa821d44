/*
 * Game action that may point at a scoring action. The id is nullable and optional, so a missing
 * value stays null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

public class KickOffAfterScoringAction : GameAction
{
    [DataMember(Name = "scoringActionId", IsRequired = false)]
    public int? ScoringActionId { get; set; }
}
