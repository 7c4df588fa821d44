using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain;

/// <summary>
/// Represents the state of a scorebug clock for use with `SetGlobalClockStateCommand`.
/// </summary>
internal sealed class ClockState : ValueObjectBase
{
    /// <summary>
    /// The timestamp takes part in equality, so two states with equal remaining time but different
    /// timestamps are different values.
    /// </summary>
    public DateTime TimeStamp { get; }
    public TimeSpan RemainingTime { get; }
    public bool IsRunning { get; }

    /// <param name="clockTimeStamp">Timestamp corresponding to the event time of the data this state is based on.</param>
    /// <param name="clockRemainingTime">How much game time is left on the clock.</param>
    /// <param name="clockIsRunning">Whether the clock is running.</param>
    public ClockState(DateTime clockTimeStamp, TimeSpan clockRemainingTime, bool clockIsRunning)
    {
        TimeStamp = clockTimeStamp;
        RemainingTime = clockRemainingTime;
        IsRunning = clockIsRunning;
    }

    /// <summary>
    /// Sets the clock to a given remaining time with the clock stopped. Use the constructor to get
    /// a running state.
    /// </summary>
    public static ClockState Set(DateTime timeStamp, TimeSpan remainingTime)
    {
        return new ClockState(timeStamp, remainingTime, false);
    }

    /// <summary>
    /// Stops the clock with no game time left.
    /// </summary>
    public static ClockState Drop(DateTime timeStamp)
    {
        return new ClockState(timeStamp, TimeSpan.Zero, false);
    }

    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return RemainingTime;
        yield return TimeStamp;
        yield return IsRunning;
    }
}
