/*
 * Records a substitution added at an explicit place in a period's action log, adding the period id
 * and a caller-supplied insert position to the shared substitution fields.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Substitution
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class SubstitutionInsertedEvent : SubstitutionInsertedEditedEventBase
    {
        [ExcludeFromCodeCoverage]
        public SubstitutionInsertedEvent()
        {
        }

        /// <summary>
        /// The base fills the shared fields first, and then PeriodId and InsertPosition are
        /// assigned. InsertPosition is stored as passed, null included.
        /// </summary>
        public SubstitutionInsertedEvent(Guid periodId, GameActionRelativePosition insertPosition, TimeSpan gameClock, TeamId teamId,
            SubstitutionType substitutionType, Guid? playerOut, Guid? playerIn, bool isUserFlagged) : base(
            gameClock, teamId, substitutionType, playerOut, playerIn, isUserFlagged)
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
