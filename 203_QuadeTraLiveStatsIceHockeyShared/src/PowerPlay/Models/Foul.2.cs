/*
 * Holds one foul with its penalty, team, status and timing, giving the start, the scheduled end
 * and an optional actual end, each as a game clock plus a period sequence number. Equality is by
 * value through the Equatable base, using the listed components.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models
{
    public class Foul : Equatable
    {
        public Guid FoulServeEndId { get; set; }
        public Guid FoulServeStartId { get; set; }
        public Guid PenaltyId { get; set; }
        public Guid PlayerId { get; set; }
        public TeamId TeamId { get; set; }
        public PenaltyType PenaltyType { get; set; }
        public FoulType? FoulType { get; set; }
        public FoulStatus FoulStatus { get; set; }
        public bool StartsPowerPlay { get; set; }
        public bool IsInserted { get; set; }
        public TimeSpan FoulStartGameClock { get; set; }
        public TimeSpan ScheduledFoulEndGameClock { get; set; }
        public TimeSpan? ActualFoulEndGameClock { get; set; }
        public int FoulStartPeriodSequenceNumber { get; set; }
        public int ScheduledFoulEndPeriodSequenceNumber { get; set; }
        public int? ActualFoulEndPeriodSequenceNumber { get; set; }
        
        /// <summary>
        /// FoulStartOrderNumber is not among the equality components, so two fouls that differ only
        /// in this number compare equal.
        /// </summary>
        public int? FoulStartOrderNumber { get; set; }

        /// <summary>
        /// Every field except FoulStartOrderNumber takes part in equality, including the nullable
        /// FoulType and actual-end values, so a null and a set value compare unequal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return FoulServeEndId;
            yield return FoulServeStartId;
            yield return PenaltyId;
            yield return PlayerId;
            yield return TeamId;
            yield return PenaltyType;
            yield return FoulType;
            yield return FoulStatus;
            yield return StartsPowerPlay;
            yield return IsInserted;
            yield return FoulStartGameClock;
            yield return ScheduledFoulEndGameClock;
            yield return ActualFoulEndGameClock;
            yield return FoulStartPeriodSequenceNumber;
            yield return ScheduledFoulEndPeriodSequenceNumber;
            yield return ActualFoulEndPeriodSequenceNumber;
        }
    }
}
