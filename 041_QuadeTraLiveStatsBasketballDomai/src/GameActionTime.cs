/*
 * Combines a period and a clock reading for an action. The full constructor rejects null for
 * either, but the parameterless constructor and the setters allow nulls.
 */
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public class GameActionTime
{
    [DataMember(Name = "period", IsRequired = true)]
    public Period Period { get; set; }

    [DataMember(Name = "clockTime", IsRequired = true)]
    public ClockTime ClockTime { get; set; }

    public GameActionTime()
    {
    }

    public GameActionTime(Period period, ClockTime clockTime)
    {
        // Both checks run before any assignment, so a failure stops construction before either
        // property is set.
        Guard.ArgumentNotNull(period, nameof(period));
        Guard.ArgumentNotNull(clockTime, nameof(clockTime));
        Period = period;
        ClockTime = clockTime;
    }
}
