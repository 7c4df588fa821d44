/*
 * Records a face-off inserted into a period's action log at an explicit position, and leaves the
 * full face-off details to the shared base.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs
{
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class FaceOffInsertedEvent : FaceOffInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public FaceOffInsertedEvent()
        {
        }

        /// <summary>
        /// Unlike the called event, which builds an After position from a previous action id, this
        /// takes a ready-made relative position, so the caller picks both the anchor action and the
        /// order.
        /// </summary>
        public FaceOffInsertedEvent(Guid periodId, GameActionRelativePosition insertPosition, TimeSpan gameClock, FaceOffLocation location, FaceOffReason reason, Guid teamOnePlayerId, Guid teamTwoPlayerId, TeamId winnerTeamId, bool isUserFlagged)
            : base(gameClock, location, reason, teamOnePlayerId, teamTwoPlayerId, winnerTeamId, isUserFlagged)
        {
            PeriodId = periodId;
            InsertPosition = insertPosition;
        }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "insertPosition")]
        public GameActionRelativePosition InsertPosition { get; set; }
    }
}
