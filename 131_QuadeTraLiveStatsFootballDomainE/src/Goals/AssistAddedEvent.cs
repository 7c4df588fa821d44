/*
 * Workflow-step event giving the team and an optional player id for an assist, serialized under
 * camelCase data member names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Goals;

[DataContract]
public class AssistAddedEvent : GameActionWorkflowStepEvent
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "playerId")]
    public int? PlayerId { get; set; }
}
