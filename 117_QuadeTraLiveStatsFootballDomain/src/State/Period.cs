/*
 * Models one timed period of a match, keyed by its Phase, with a fixed start offset and a length
 * from which the end offset is derived. Periods are ordered by their Phase, and the operators
 * build on CompareTo with explicit null handling. The GameTime factories stamp action times
 * against this period.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Clocks;

namespace QuadeTra.LiveStats.Football.Domain.State
{
    internal class Period : EntityBase<Phase>, IComparable<Period>
    {
        public TimeSpan StartTime { get; }
        /// <summary>
        /// This is derived, not stored: a start of 45:00 with a length of 15:00 gives 60:00.
        /// </summary>
        public TimeSpan EndTime => StartTime + Length;

        public int? EndTimeActionId { get; set; }
        public TimeSpan EndedTime { get; set; }
        public DateTime? EndedActualTimeUtc { get; set; }

        public TimeSpan Length { get; }

        public PhaseState State { get; set; }

        public Period(Phase id, TimeSpan startTime, TimeSpan length) : base(id)
        {
            StartTime = startTime;
            Length = length;
        }

        public int CompareTo(Period other)
        {
            // A null other sorts first; otherwise the Phase ordering decides.
            return other is null ? 1 : Id.CompareTo(other.Id);
        }

        public static bool operator <(Period first, Period second)
        {
            if (ReferenceEquals(first, second)) return false;
            // A null first is less than any non-null second; two nulls are caught above and give
            // false.
            return first is null || first.CompareTo(second) < 0;
        }

        public static bool operator >(Period first, Period second)
        {
            if (ReferenceEquals(first, second)) return false;
            return first != null && first.CompareTo(second) > 0;
        }

        public static bool operator >=(Period first, Period second)
        {
            // This is the negation of <, so null >= null is true.
            return !(first < second);
        }

        public static bool operator <=(Period first, Period second)
        {
            return !(first > second);
        }
        
        public GameTime GetActionTime(TimeSpan gameTime, DateTime actualTimeUtc)
        {
            return new GameTime(this, gameTime, actualTimeUtc);
        }

        public GameTime GetPeriodEndGameTime(DateTime actualTimeUtc)
        {
            return GetActionTime(EndTime, actualTimeUtc);
        }	

	    public GameTime GetPeriodStartGameTime(DateTime actualTimeUtc)
	    {
		    return GetActionTime(StartTime, actualTimeUtc);
	    }
    }
}
