/*
 * Records the end of a foul serve inserted into the action log at a given position within a
 * period. It names the penalty, player, team and optional foul type, and passes the serve-end id,
 * game clock and user flag to the base class.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Penalties
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class FoulServeEndInsertedEvent : FoulServeEndInsertedEditedEventBase
    {
        /// <summary>
        /// Both constructors force HasBeenServed to true, so an inserted serve end is marked as
        /// served unless a later assignment or a deserialized value changes it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public FoulServeEndInsertedEvent()
        {
            HasBeenServed = true;
        }

        /// <summary>
        /// Only foulServeEndId, gameClock and isUserFlagged go to the base. The remaining arguments
        /// are stored on this class after the base constructor has run.
        /// </summary>
        public FoulServeEndInsertedEvent(Guid periodId, GameActionRelativePosition insertPosition,
            TeamId teamId, FoulType? foulType, Guid playerId, Guid penaltyId, Guid foulServeEndId,
            TimeSpan gameClock, bool isUserFlagged) : base(foulServeEndId, gameClock, isUserFlagged)
        {
            PenaltyId = penaltyId;
            PlayerId = playerId;
            TeamId = teamId;
            FoulType = foulType;
            PeriodId = periodId;
            InsertPosition = insertPosition;
            HasBeenServed = true;
        }

        [DataMember(Name = "penaltyId")]
        public Guid PenaltyId { get; set; }

        [DataMember(Name = "playerId")]
        public Guid PlayerId { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        /// <summary>
        /// Nullable: a foul with no known type is passed through as null.
        /// </summary>
        [DataMember(Name = "foulType")]
        public FoulType? FoulType { get; set; }

        [DataMember(Name = "hasBeenServed")]
        public bool HasBeenServed { get; set; }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "insertPosition")]
        public GameActionRelativePosition InsertPosition { get; set; }
    }
}
