/*
 * Value object pairing a clock time with a period; two instances are equal when both parts are
 * equal, and GetActionTime lets the period build the action-time DTO from the clock reading.
 */
namespace QuadeTra.LiveStats.Basketball.Domain;

using System.Collections.Generic;

using QuadeTra.LiveStats.Domain;

internal sealed class InsertTime : ValueObjectBase
{
    public InsertTime(ClockTime clockTime, Period period)
    {
        this.ClockTime = clockTime;
        this.Period = period;
    }

    public ClockTime ClockTime { get; }
    public Period Period { get; }

    public DataContracts.Events.GameActionTimeInfoDto GetActionTime() => this.Period.GetActionTime(this.ClockTime);

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return this.ClockTime;
        yield return this.Period;
    }
}
