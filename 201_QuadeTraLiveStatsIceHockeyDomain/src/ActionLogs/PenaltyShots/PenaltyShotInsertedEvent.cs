/*
 * Records a penalty shot placed at a position the caller chooses, within a period. It carries the
 * shot's location, team, player, outcome, clock and user flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.PenaltyShots
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class PenaltyShotInsertedEvent : PenaltyShotInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public PenaltyShotInsertedEvent()
        {
        }

        /// <summary>
        /// The six shared values go to the base first; the period and insert position are set after
        /// it returns. The position here is kept as passed, unlike the awarded event, which always
        /// sits after a given action.
        /// </summary>
        public PenaltyShotInsertedEvent(
            Guid periodId,
            GameActionRelativePosition insertPosition,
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
                   isUserFlagged)
        {
            PeriodId = periodId;
            InsertPosition = insertPosition;
        }

        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name="insertPosition")]
        public GameActionRelativePosition InsertPosition { get; set; }
    }
}
