/*
 * Workflow-step event naming the player the penalty foul was against; the id may be null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

[DataContract]
public class PenaltyFoulAgainstPlayerAssignedEvent : GameActionWorkflowStepEvent
{
    [DataMember(Name = "playerId")]
    public int? PlayerId { get; set; }
}
