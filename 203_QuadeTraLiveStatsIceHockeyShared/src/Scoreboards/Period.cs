using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards
{
    /// <summary>
    /// Data transfer object (DTO) for period state
    /// </summary>
    public class Period : Equatable
    {
        /// <summary>
        /// Current period id
        /// </summary>
        public Guid Id { get; }

        /// <summary>
        /// Sequence in which this period is to occur.
        /// </summary>
        public int SequenceNumber { get; }

        /// <summary>
        /// One-based number of this period.
        /// </summary>
        public int Number { get; }

        /// <summary>
        /// Current period state
        /// </summary>
        public PeriodState State { get; }

        /// <summary>
        /// Decides which ruleset length ActionFilter compares the starting clock to.
        /// </summary>
        public PeriodType PeriodType { get; }

        public Period(Guid id, int sequenceNumber, int number, PeriodState state, PeriodType periodType) 
        {
            Id = id;
            SequenceNumber = sequenceNumber;
            Number = number;
            State = state;
            PeriodType = periodType;
        }

        /// <summary>
        /// All fields count, so a state change gives a different Period.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Id;
            yield return SequenceNumber;
            yield return Number;
            yield return State;
            yield return PeriodType;
        }
    }
}
