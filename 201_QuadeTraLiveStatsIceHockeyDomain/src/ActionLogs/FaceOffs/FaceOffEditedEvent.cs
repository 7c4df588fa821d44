/*
 * Records a change to an existing face-off and passes the full set of face-off details through the
 * shared base constructor. Unlike the inserted event, it carries no period or insert position of
 * its own.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.FaceOffs
{
    [DataContract(Namespace = EventConstants.EventNamespace)]
    public class FaceOffEditedEvent : FaceOffInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public FaceOffEditedEvent()
        {
        }

        public FaceOffEditedEvent(TimeSpan gameClock, FaceOffLocation location, FaceOffReason reason, Guid teamOnePlayerId, Guid teamTwoPlayerId, TeamId winnerTeamId, bool isUserFlagged)
            : base(gameClock, location, reason, teamOnePlayerId, teamTwoPlayerId, winnerTeamId, isUserFlagged)
        {
        }
    }
}
