/*
 * Holds one penalty flattened for output: the foul and period ids, the clock, the penalized team,
 * the penalized and serving players' ids and names, duration and types, where serving of the foul
 * ends, and whether it creates a power play. Every property is settable, and instances compare by
 * the values listed in GetEqualityComponents rather than by reference.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Penalties
{
    public class AggregatedPenalty : Equatable
    {
        public Guid PenaltyId { get; set; }
        public Guid FoulId { get; set; }
        public Guid PeriodId { get; set; }
        public int PenaltyPeriodNumber { get; set; }
        public TimeSpan GameClock { get; set; }
        public TimeSpan GameClockElapsed { get; set; }
        public TeamId TeamId { get; set; }
        public TeamAdvantage TeamAdvantage { get; set; }
        public string TeamCode { get; set; }
        /// <summary>
        /// Nullable, so a penalty can be recorded without a penalized player, and separately
        /// without a serving player.
        /// </summary>
        public Guid? PenaltyPlayerId { get; set; }
        public string PenaltyPlayerJerseyNumber { get; set; }
        public string PenaltyPlayerFirstName { get; set; }
        public string PenaltyPlayerLastName { get; set; }
        public Guid? ServingPlayerId { get; set; }
        public string ServingPlayerJerseyNumber { get; set; }
        public string ServingPlayerFirstName { get; set; }
        public string ServingPlayerLastName { get; set; }
        public int? PenaltyDuration { get; set; }
        public PenaltyType PenaltyType { get; set; }
        public FoulType? FoulType { get; set; }
        /// <summary>
        /// These serve-end values are each nullable, so the end of serving can be absent.
        /// </summary>
        public Guid? FoulServeEndPeriodId { get; set; }
        public int? FoulServeEndPeriodNumber { get; set; }
        public TimeSpan? FoulServeEndGameClock { get; set; }
        public bool CausesPowerPlay { get; set; }
        public PenaltyFlag PenaltyFlag { get; set; }
        public Guid? LinkedPenaltyShotId { get; set; }

        /// <summary>
        /// Yields, in a fixed order, the values that decide equality. Each property is included
        /// except LinkedPenaltyShotId, so two penalties differing only in their linked penalty shot
        /// compare equal. A new property must be added here to take part in comparison.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return PenaltyId;
            yield return FoulId;
            yield return PeriodId;
            yield return PenaltyPeriodNumber;
            yield return GameClock;
            yield return GameClockElapsed;
            yield return TeamId;
            yield return TeamAdvantage;
            yield return TeamCode;
            yield return PenaltyPlayerId;
            yield return PenaltyPlayerJerseyNumber;
            yield return PenaltyPlayerFirstName;
            yield return PenaltyPlayerLastName;
            yield return ServingPlayerId;
            yield return ServingPlayerJerseyNumber;
            yield return ServingPlayerFirstName;
            yield return ServingPlayerLastName;
            yield return PenaltyDuration;
            yield return PenaltyType;
            yield return FoulType;
            yield return FoulServeEndPeriodId;
            yield return FoulServeEndPeriodNumber;
            yield return FoulServeEndGameClock;
            yield return CausesPowerPlay;
            yield return PenaltyFlag;
        }
    }
}
