/*
 * An immutable-looking but settable record of one power play, built by PowerPlayValue from a
 * shared PowerPlayDuration and mapped to the owning team's home or away advantage. Equality comes
 * from the Equatable base through the values yielded by GetEqualityComponents.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PowerPlay.Models
{
    using System;
    using System.Collections.Generic;
    using QuadeTra.LiveStats.Core;
    using Domain.Shared.Enums;

    public class AggregatedPowerPlay : Equatable
    {
        public TeamAdvantage TeamAdvantage { get; set; }
        public int StartPeriodSequenceNumber { get; set; }
        /// <summary>
        /// Nullable here, but PowerPlayValue stores 0 rather than null while a power play is still
        /// open. EndTime likewise gets TimeSpan.Zero.
        /// </summary>
        public int? EndPeriodSequenceNumber { get; set; }
        public TimeSpan StartTime { get; set; }
        public TimeSpan? EndTime { get; set; }
        public int PowerPlayGoals { get; set; }
        public int PowerPlayShots { get; set; }
        public int ShortHandedGoals { get; set; }
        public int ShortHandedShots { get; set; }

        /// <summary>
        /// Used by PowerPlayValue.Initialize to create the single all-default placeholder entry.
        /// </summary>
        public AggregatedPowerPlay()
        {
        }

        public AggregatedPowerPlay (
            TeamAdvantage teamAdvantage,
            int startPeriodSequenceNumber,
            int? endPeriodSequenceNumber,
            TimeSpan startTime,
            TimeSpan? endTime,
            int powerPlayGoals,
            int powerPlayShots,
            int shortHandedGoals,
            int shortHandedShots)
        {
            TeamAdvantage = teamAdvantage;
            StartPeriodSequenceNumber = startPeriodSequenceNumber;
            EndPeriodSequenceNumber = endPeriodSequenceNumber;
            StartTime = startTime;
            EndTime = endTime;
            PowerPlayGoals = powerPlayGoals;
            PowerPlayShots = powerPlayShots;
            ShortHandedGoals = shortHandedGoals;
            ShortHandedShots = shortHandedShots;
        }

        /// <summary>
        /// All nine properties take part, so two power plays compare equal only when every count,
        /// time and period matches.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return this.TeamAdvantage;
            yield return this.StartPeriodSequenceNumber;
            yield return this.EndPeriodSequenceNumber;
            yield return this.StartTime;
            yield return this.EndTime;
            yield return this.PowerPlayGoals;
            yield return this.PowerPlayShots;
            yield return this.ShortHandedGoals;
            yield return this.ShortHandedShots;
        }
    }
}
