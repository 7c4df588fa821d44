/*
 * Records a foul-serve start inserted into the action log. It adds the penalty, player, team,
 * optional foul type, period and insert position to the id, clock and flag held by the shared
 * base.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class FoulServeStartInsertedEvent : FoulServeStartInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public FoulServeStartInsertedEvent()
        {
        }

        /// <summary>
        /// Unlike FoulServeEndInsertedEvent, this event has no HasBeenServed flag. Its constructor
        /// only passes the start id, clock and flag to the base and stores the rest here.
        /// </summary>
        public FoulServeStartInsertedEvent(Guid periodId, GameActionRelativePosition insertPosition, TeamId teamId,
            FoulType? foulType, Guid playerId, Guid penaltyId, Guid foulServeStartId, TimeSpan gameClock,
            bool isUserFlagged) : base(foulServeStartId, gameClock, isUserFlagged)
        {
            PenaltyId = penaltyId;
            PlayerId = playerId;
            TeamId = teamId;
            FoulType = foulType;
            PeriodId = periodId;
            InsertPosition = insertPosition;
        }

        [DataMember(Name = "penaltyId")]
        public Guid PenaltyId { get; set; }

        [DataMember(Name = "playerId")]
        public Guid PlayerId { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "foulType")]
        public FoulType? FoulType { get; set; }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "insertPosition")]
        public GameActionRelativePosition InsertPosition { get; set; }
    }
}
