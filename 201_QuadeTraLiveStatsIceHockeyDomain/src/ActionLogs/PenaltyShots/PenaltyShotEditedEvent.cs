/*
 * Represents an edit of a penalty shot. All six values, from ice location to user flag, pass
 * unchanged to the shared base, which serializes them under the same names as the inserted event.
 * No period or position is carried.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyShotEditedEvent : PenaltyShotInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public PenaltyShotEditedEvent()
        {
        }

        public PenaltyShotEditedEvent(
            IceLocation iceLocation,
            TeamId teamId,
            Guid playerId,
            PenaltyShotOutcome outcome,
            TimeSpan gameClock,
            bool isUserFlagged)
            : base(iceLocation,
                   teamId,
                   playerId,
                   outcome,
                   gameClock,
                   isUserFlagged) { }
    }
}
