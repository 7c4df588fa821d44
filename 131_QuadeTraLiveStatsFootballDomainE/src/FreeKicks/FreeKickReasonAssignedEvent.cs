using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.FreeKicks
{
    /// <summary>
    /// The free kick reason assigned event.
    /// </summary>
    [DataContract]
    public class FreeKickReasonAssignedEvent : GameActionWorkflowStepEvent
    {
        /// <summary>
        /// Gets or sets the reason.
        /// </summary>
        [DataMember(Name = "reason")]
        public FreeKickReason? Reason { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeKickReasonAssignedEvent"/> class.
        /// </summary>
        public FreeKickReasonAssignedEvent()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FreeKickReasonAssignedEvent"/> class.
        /// </summary>
        public FreeKickReasonAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, FreeKickReason? reason)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            // Null is accepted and stored, unlike the edit and insert constructors, which always
            // supply a reason. Handlers must therefore allow for a missing value.
            Reason = reason;
        }
    }
}
