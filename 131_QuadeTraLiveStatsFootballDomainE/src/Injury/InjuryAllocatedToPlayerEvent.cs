/*
 * Workflow-step event that links an injury game action to one player; the player id cannot be
 * null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Injury;

[DataContract]
public class InjuryAllocatedToPlayerEvent : GameActionWorkflowStepEvent
{
    [DataMember(Name = "playerId")]
    public int PlayerId { get; set; }
}
