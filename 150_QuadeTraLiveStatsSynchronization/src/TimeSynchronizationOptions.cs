namespace QuadeTra.LiveStats.Synchronization.Time;

/// <summary>
/// Configuration options for remote time synchronization and correction.
/// </summary>
public sealed record TimeSynchronizationOptions
{
    /// <summary>
    /// Gets the interval at which the application attempts to synchronize its clock with the remote time source.
    /// </summary>
    public TimeSpan SyncInterval { get; init; }

    /// <summary>
    /// Gets the minimum drift threshold required before the system triggers a local clock adjustment.
    /// </summary>
    /// <remarks>
    /// This value prevents "jitter" by ignoring minor drifts that may be caused by network latency 
    /// or standard hardware oscillation.
    /// </remarks>
    public TimeSpan UpdateThreshold { get; init; }
}
