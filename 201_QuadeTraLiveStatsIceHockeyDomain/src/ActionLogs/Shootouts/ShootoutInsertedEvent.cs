/*
 * Records a shootout placed at a position the caller chooses, within a period, with its clock,
 * type, rounds and user flag. The base marks both the shootout and its score as confirmed.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Shootouts;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Shootouts
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class ShootoutInsertedEvent : ShootoutInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public ShootoutInsertedEvent()
        {
        }

        /// <summary>
        /// The base values and confirmation flags are set first, then the period and insert
        /// position. Nothing here checks the rounds array, so an empty or null array is stored as
        /// given.
        /// </summary>
        public ShootoutInsertedEvent(
            Guid periodId,
            GameActionRelativePosition insertPosition,
            TimeSpan gameClock,
            ShootoutType shootoutType,
            ShootoutRound[] shootoutRounds,
            bool isUserFlagged)
            : base(gameClock,
                   shootoutType,
                   shootoutRounds,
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
