using System;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Synchronization.Time;

/// <summary>
/// Defines the contract for a mechanism that synchronizes local time with a remote source.
/// </summary>
public interface ITimeSynchronizer
{
    /// <summary>
    /// Asynchronously retrieves time from remote source and calculates total correction offset against local machine clock.
    /// </summary>
    /// <returns>Awaitable task.</returns>
    Task SynchronizeAsync();

    /// <summary>
    /// Event raised when a new time synchronization is complete and an offset is calculated.
    /// The offset can be positive (if local time is behind), negative (if local time is ahead), or zero (if in sync).
    /// </summary>
    event EventHandler<TimeSpan> OffsetUpdated;
}
