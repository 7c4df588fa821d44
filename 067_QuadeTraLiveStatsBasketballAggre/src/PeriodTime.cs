/*
 * A point on the game clock: a Period plus an optional clock time that counts down within that
 * period. Equality comes from the Equatable base over these components. Ordering compares periods
 * first and then reverses the time comparison, so less time left means a later point.
 * CalculateMatchTime wraps the value in a GameActionTimeInfoDto so that MatchLinearTime can derive
 * the match time.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common;

[System.Diagnostics.DebuggerDisplay("{Period} {Time}")]
public sealed class PeriodTime : Equatable, IEquatable<PeriodTime>, IComparable<PeriodTime>
{
    public Period Period { get; }
    public TimeSpan? Time { get; }

    public PeriodTime(Period period, TimeSpan? time)
    {
        Period = period;
        Time = time;
    }

    public PeriodTime(int periodNumber, bool isOvertime, TimeSpan? time) : this(new Period(periodNumber, isOvertime), time)
    {
    }

    public TimeSpan CalculateMatchTime(GameRulesInfoDto gameRules)
    {
        var gameActionTime = new GameActionTimeInfoDto
        {
            Period = new DataContracts.Events.PeriodControl.PeriodInfoDto()
            {
                IsOvertime = Period.IsOvertime,
                Number = Period.Number,
            },
            GameTime = Time
        };

        return gameActionTime.MatchLinearTime(gameRules);
    }

    /// <summary>
    /// A missing time adds no component at all, rather than adding a null one.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        if (Time.HasValue)
        {
            yield return Time;
        }

        yield return Period;
    }

    public bool Equals(PeriodTime other)
    {
        return Equals(other as object);
    }

    public int CompareTo(PeriodTime other)
    {
        if (other == null)
        {
            return 1;
        }

        var comparer = Period.CompareTo(other.Period);
        if (comparer == 0)
        {
            // If either time is missing, the periods alone decide the order, so points in the same
            // period compare as 0.
            if (Time.HasValue)
            {
                if (other.Time.HasValue)
                {
                    // Example: in the same period, 1:00 compared with 5:00 gives -1, which is
                    // negated to 1, so the 1:00 point is later.
                    comparer = -1 * Time.Value.CompareTo(other.Time);
                }
            }
        }

        return comparer;
    }

    /// <summary>
    /// The earliest possible point is regular period 1 with the largest clock value, because the
    /// clock counts down.
    /// </summary>
    public static PeriodTime MinimumPeriodTime()
    {
        return new PeriodTime(1, false, TimeSpan.MaxValue);
    }

    /// <summary>
    /// The latest possible point is an overtime period with the largest number and the clock at
    /// zero.
    /// </summary>
    public static PeriodTime MaximumPeriodTime()
    {
        return new PeriodTime(int.MaxValue, true, TimeSpan.Zero);
    }

    public static bool operator <(PeriodTime left, PeriodTime right)
    {
        return Compare(left, right) < 0;
    }

    public static bool operator >(PeriodTime left, PeriodTime right)
    {
        return Compare(left, right) > 0;
    }

    public static bool operator <=(PeriodTime left, PeriodTime right)
    {
        return Compare(left, right) <= 0;
    }

    public static bool operator >=(PeriodTime left, PeriodTime right)
    {
        return Compare(left, right) >= 0;
    }

    /// <summary>
    /// Handles a null left side, which CompareTo cannot. A null sorts before any value, which
    /// matches CompareTo's result for a null right side.
    /// </summary>
    private static int Compare(PeriodTime left, PeriodTime right)
    {
        if (left is null)
            return right is null ? 0 : -1;

        return left.CompareTo(right);
    }
}
