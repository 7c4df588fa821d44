/*
 * Workflow-step event marking a penalty retake; it carries no fields beyond its base.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Penalties;

[DataContract]
public class PenaltyRetakenEvent : GameActionWorkflowStepEvent
{
}
