/*
 * Sets only the location of a face-off as a single-field change. The full constructor copies the
 * value, and the parameterless one leaves Location at its default.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs
{
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class FaceOffLocationSetEvent : IceHockeyEvent
    {
        [DataMember(Name = "location")]
        public FaceOffLocation Location { get; set; }

        [ExcludeFromCodeCoverage]
        public FaceOffLocationSetEvent()
        {
        }

        public FaceOffLocationSetEvent(FaceOffLocation location)
        {
            Location = location;
        }
    }
}
