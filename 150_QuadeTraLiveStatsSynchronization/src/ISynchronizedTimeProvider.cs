namespace QuadeTra.LiveStats.Synchronization.Time;

using System;

/// <summary>
/// Represents a time provider that synchronizes local clocks with UTC, providing high-resolution timestamps adjusted for local time zones.
/// </summary>
/// <remarks>This interface serves as the contract for components that calibrate local system time with an external UTC source.</remarks>
public interface ISynchronizedTimeProvider : IDisposable
{
    /// <summary>
    /// Event triggered when the synchronized time offset has been updated.
    /// </summary>
    event EventHandler<DateTimeOffset> OffsetUpdated;

    /// <summary>
    /// Gets the current local time zone configuration.
    /// </summary>
    /// <value>A <see cref="TimeZoneInfo"/> object representing the associated time zone.</value>
    TimeZoneInfo LocalTimeZone { get; }

    /// <summary>
    /// Gets the frequency of high-resolution timestamps per second, typically in the range of millions per second.
    /// </summary>
    /// <value>The number of ticks in one second.</value>
    long TimestampFrequency { get; }

    /// <summary>
    /// Gets the latest calculated offset between the local system clock and the remote raw UTC.
    /// </summary>
    TimeSpan CurrentCorrection { get; }

    /// <summary>
    /// Gets the current date and time, expressed as Coordinated Universal Time (UTC).
    /// </summary>
    /// <returns>A structure that contains the current UTC date and time, with an offset value that is always equal to zero.</returns>
    DateTimeOffset GetUtcNow();

    /// <summary>
    /// Gets the current date and time offset, according to the local time zone and corresponding offset.
    /// </summary>
    /// <returns>A DateTimeOffset whose Offset property represents the local time zone offset, and whose DateTime property represents the current local date and time.</returns>
    DateTimeOffset GetLocalNow();

    /// <summary>
    /// Calculates the elapsed time between the current timestamp and a specified starting timestamp.
    /// </summary>
    /// <param name="startingTimestamp">The starting point of the time measurement.</param>
    /// <returns>The elapsed time represented as a <see cref="TimeSpan"/>.</returns>
    TimeSpan GetElapsedTime(long startingTimestamp);
    
    /// <summary>
    /// Gets the elapsed time between the starting timestamp and the ending timestamp.
    /// </summary>
    /// <param name="startingTimestamp">The starting point of the time measurement.</param>
    /// <param name="endingTimestamp">The ending point of the time measurement.</param>
    /// <returns>The elapsed time represented as a <see cref="TimeSpan"/>.</returns>
    TimeSpan GetElapsedTime(long startingTimestamp, long endingTimestamp);

    /// <summary>
    /// Generates a timer based on a synchronized UTC and timezone timestamp, which invokes callbacks on the synchronized time.
    /// </summary>
    /// <param name="callback">A delegate representing a method to be executed when the timer fires. The method must not be null.</param>
    /// <param name="state">An object containing information to be used by the callback method, or null.</param>
    /// <param name="dueTime">The amount of time to delay before the timer invokes callback. Specify Timeout.Infinite to prevent the
    /// timer from starting. Specify TimeSpan.Zero to start the timer immediately.</param>
    /// <param name="period">The time interval between invocations of callback. Specify Timeout.Infinite to disable periodic
    /// signaling.</param>
    /// <returns>An ITimer instance that can be used to control the timer and its callbacks.</returns>
    public ITimer CreateTimer(TimerCallback callback, object? state, TimeSpan dueTime, TimeSpan period);
    
    /// <summary>
    /// Gets the current number of ticks measured by the timestamp mechanism.
    /// </summary>
    /// <returns>The current tick count of the timestamp mechanism, measured since the timestamp mechanism was initialized.</returns>
    /// <remarks>The returned value represents the running tick count since the timestamp mechanism was initialized, and does not correspond to a calendar date and time.</remarks>
    /// <seealso cref="TimestampFrequency"/>
    public long GetTimestamp();
}
