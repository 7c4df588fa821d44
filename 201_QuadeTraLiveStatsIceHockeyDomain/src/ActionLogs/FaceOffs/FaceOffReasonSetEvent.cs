/*
 * Sets only the reason of a face-off as a single-field change, in the same way as the location
 * event. The parameterless constructor leaves Reason at its default.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs
{
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class FaceOffReasonSetEvent : IceHockeyEvent
    {
        [DataMember(Name = "reason")]
        public FaceOffReason Reason { get; set; }

        [ExcludeFromCodeCoverage]
        public FaceOffReasonSetEvent()
        {
        }

        public FaceOffReasonSetEvent(FaceOffReason reason)
        {
            Reason = reason;
        }
    }
}
