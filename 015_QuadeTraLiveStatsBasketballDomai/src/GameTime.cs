/*
 * Value object that places an action in time: a period, an optional countdown clock reading and
 * the real UTC time. CompareTo orders by period, then by clock with larger readings first, and
 * ignores ActualTimeUtc. Equality does include ActualTimeUtc, so CompareTo can return 0 for two
 * unequal instances.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain;

internal sealed class GameTime : ValueObjectBase, IComparable<GameTime>
{
    public Period Period { get; }

    public TimeSpan? InGameTime { get; }

    public DateTime ActualTimeUtc { get; }

    public GameTime(Period period, TimeSpan? gameTime, DateTime actualTimeUtc)
    {
        Guard.ArgumentNotNull(period, nameof(period));

        Period = period;
        InGameTime = gameTime;
        ActualTimeUtc = actualTimeUtc;
    }

    /// <summary>
    /// A null value clears the clock without validation. Period and ActualTimeUtc carry over into
    /// the new instance.
    /// </summary>
    public GameTime SetGameClockTime(TimeSpan? newGameTime)
    {
        if (newGameTime != null)
        {
            Period.ValidateGameClockTime(newGameTime.Value);
        }

        return new GameTime(Period, newGameTime, ActualTimeUtc);
    }

    public int CompareTo(GameTime other)
    {
        if (this == other)
        {
            return 0;
        }

        // Null other sorts first unless this has no clock reading; within the same period, a missing
        // clock reading sorts before a present one.
        if (other == null)
        {
            if (InGameTime != null)
            {
                return 1;
            }

            return -1;
        }

        int comparison = Period.CompareTo(other.Period);

        if (comparison == 0)
        {
            if (InGameTime != null)
            {
                if (other.InGameTime != null)
                {
                    // Negated because the clock counts down: 5:00 against 3:00 gives -1, so 5:00
                    // sorts first.
                    comparison = -1 * InGameTime.Value.CompareTo(other.InGameTime.Value);
                }
                else
                {
                    comparison = 1;
                }
            }
            else if (other.InGameTime != null)
            {
                comparison = -1;
            }
        }

        return comparison;
    }
        
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return Period;
        yield return ActualTimeUtc;

        // A missing clock reading adds no component at all, which differs from a zero reading.
        if (InGameTime != null)
        {
            yield return InGameTime.Value;
        }
    }
}
