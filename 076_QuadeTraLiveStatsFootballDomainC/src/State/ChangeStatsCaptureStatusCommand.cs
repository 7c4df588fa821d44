using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    /// <summary>
    /// Represents the request to change the status of a stats capture.
    /// </summary>
    [DataContract]
    public class ChangeStatsCaptureStatusCommand : InGameCommandBase
    {
        /// <summary>
        /// Required, so the target capture status is always stated and never falls back to the enum
        /// default.
        /// </summary>
        [DataMember(Name = "changedCaptureStatus", IsRequired = true)]
        public StatsTypes ChangedCaptureStatus { get; set; }
    }
}
