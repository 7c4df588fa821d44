/*
 * Records that a face-off was called, placing it directly after an existing game action in a
 * period, with the clock reading plus a location and a reason. Unlike the inserted and edited
 * face-off events, location and reason are nullable here, so a call can be logged before either is
 * known.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs
{
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class FaceOffCalledEvent : IceHockeyEvent
    {
        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "actionRelativePosition")]
        public GameActionRelativePosition ActionRelativePosition { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }

        [DataMember(Name = "location")]
        public FaceOffLocation? Location { get; set; }

        [DataMember(Name = "reason")]
        public FaceOffReason? Reason { get; set; }

        [ExcludeFromCodeCoverage]
        public FaceOffCalledEvent()
        {
        }

        public FaceOffCalledEvent(Guid periodId, Guid previousActionId, TimeSpan gameClock, FaceOffLocation? location, FaceOffReason? reason)
        {
            PeriodId = periodId;
            GameClock = gameClock;
            Location = location;
            Reason = reason;
            // The caller passes only the preceding action's id, which is wrapped with
            // RelativeOrder.After so the face-off sits right after that action.
            ActionRelativePosition = new GameActionRelativePosition
            {
                GameActionId = previousActionId,
                Order = RelativeOrder.After
            };
        }
    }
}
