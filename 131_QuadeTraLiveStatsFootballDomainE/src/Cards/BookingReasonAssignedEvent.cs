/*
 * Sets the reason of a booking already in the log, named by GameActionId.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Cards
{
    [DataContract]
    public class BookingReasonAssignedEvent : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "reason")]
        public BookingReason Reason { get; set; }
    }
}
