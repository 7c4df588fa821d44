using QuadeTra.LiveStats.Synchronization.Time;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Synchronization.Time;

/// <summary>
/// A TimeProvider that maintains an internally synchronized clock.
/// </summary>
/// <remarks>
/// Watches the synchronizer and applies the new offset if it is outside the allowed threshold.
/// Provides the corrected clock to the rest of the application.
/// </remarks>
public sealed class SynchronizedTimeProvider : TimeProvider, ISynchronizedTimeProvider
{
    private readonly ITimeSynchronizer _synchronizer;
    private readonly TimeSpan _updateThreshold;
    private readonly ILogger<SynchronizedTimeProvider> _logger;

    private bool _hasSyncedWithNetwork = false; // Tracks if we have ever applied a valid network sync
    private TimeSpan _localClockCorrection = TimeSpan.Zero;

    /// <summary>
    /// Broadcasts the new now (that is, after the new offset has been applied) in case anyone is listening.
    /// </summary>
    public event EventHandler<DateTimeOffset>? OffsetUpdated;

    /// <summary>
    /// Initializes a new instance of the <see cref="SynchronizedTimeProvider"/> class.
    /// </summary>
    /// <param name="synchronizer">The component responsible for calculating the offset from remote sources.</param>
    /// <param name="initialOffset">Optional starting offset to use before the first sync succeeds (loaded from cache).</param>
    /// <param name="updateThreshold">The minimum difference required to update the system clock.</param>
    /// <param name="logger">Logger.</param>
    public SynchronizedTimeProvider(ITimeSynchronizer synchronizer, TimeSpan? initialOffset, TimeSpan updateThreshold, ILogger<SynchronizedTimeProvider> logger)
    {
        _synchronizer = synchronizer;
        _updateThreshold = updateThreshold;
        _logger = logger;

        // Without a cached value the correction stays zero, so GetUtcNow matches the machine clock
        // until the first sync arrives.
        if (initialOffset.HasValue) {
            _localClockCorrection = initialOffset.Value;
        }

        // The constructor subscribes and only Dispose removes the handler, so an undisposed
        // provider stays reachable through the synchronizer's event.
        _synchronizer.OffsetUpdated += OnTimeSynchronized;
    }

    /// <summary>
    /// Gets the current time offset being applied by the provider.
    /// </summary>
    /// <value>
    /// The correction <see cref="TimeSpan"/> currently applied to the local system time to align it with the network.
    /// </value>
    public TimeSpan CurrentCorrection => _localClockCorrection;

    /// <summary>
    /// Retrieves the current Coordinated Universal Time (UTC) date and time, with the current clock correction applied.
    /// </summary>
    /// <returns>A <see cref="DateTimeOffset"/> object that represents the current corrected UTC date and time.</returns>
    public override DateTimeOffset GetUtcNow() => DateTimeOffset.UtcNow + _localClockCorrection;

    /// <summary>
    /// Unsubscribes from the synchronizer to prevent memory leaks.
    /// </summary>
    public void Dispose() => _synchronizer.OffsetUpdated -= OnTimeSynchronized;

    /// <summary>
    /// Handles the <see cref="ITimeSynchronizer.OffsetUpdated"/> event.
    /// </summary>
    private void OnTimeSynchronized(object? sender, TimeSpan e)
    {
        // Example: with the threshold at 50 ms after a network sync, a current correction of 1.20
        // s and a new offset of 1.23 s give a diff of 30 ms, so the update is skipped.
        var newOffset = e;

        // Calculate stability (Drift)
        var diff = (newOffset - _localClockCorrection).Duration(); // .Duration() gives absolute value

        // Decision Logic:
        // 1. If we have NEVER synced with the server, force the update (accept the new time).
        //    This ensures that a stale cached offset is corrected by the first server response.
        // 2. If we HAVE synced, only update if the difference is significant (Threshold).
        var shouldUpdate = !_hasSyncedWithNetwork || diff > _updateThreshold;

        // Skipping keeps the existing correction, so small drifts add up until they pass the
        // threshold, measured against the last applied value rather than the last received one.
        if (!shouldUpdate) {
            LogDebug("Time offset update ignored. Diff {Diff} is within threshold {Threshold}",
            diff, _updateThreshold);
            return;
        }

        LogInformation(
            "Updating Time Offset. Reason: {Reason}. Old: {Old}, New: {New}, Diff: {Diff}",
            !_hasSyncedWithNetwork ? "First Network Sync" : "Threshold Exceeded",
            _localClockCorrection,
            newOffset,
            diff);

        // A cached initial offset never sets the network flag, so only this path turns on
        // threshold filtering.
        ApplyCorrection(newOffset, isNetworkSync: true);
    }

    /// <summary>
    /// Applies the specified time correction offset.
    /// </summary>
    /// <param name="newOffset">The new offset to add in order to correct the local clock.</param>
    /// <param name="isNetworkSync">Indicates if this is from a network time server and should set the state tracking that a network sync has occured.</param>
    private void ApplyCorrection(TimeSpan newOffset, bool isNetworkSync)
    {
        // The flag is set after the correction, so a failing OffsetUpdated handler cannot leave a
        // new offset still marked as never synced.
        _localClockCorrection = newOffset;
        if (isNetworkSync) {
            _hasSyncedWithNetwork = true;
        }
        // Subscribers get the corrected time right after the change, read on the thread that
        // raised the synchronizer's event.
        OffsetUpdated?.Invoke(this, GetUtcNow());
    }

    #region LoggingWrappers

    // To avoid having to write this._logger in each logging call.
    private void LogDebug(string message, params object?[] args) => _logger.LogDebug(message, args);
    private void LogInformation(string message, params object?[] args) => _logger.LogInformation(message, args);

    #endregion

    #region ISynchronizedTimeProvider

    DateTimeOffset ISynchronizedTimeProvider.GetLocalNow()
    {
        // These members pass through to the TimeProvider base, so local time and elapsed time come
        // from the base class and not from the correction applied in GetUtcNow.
        return base.GetLocalNow();
    }

    TimeSpan ISynchronizedTimeProvider.GetElapsedTime(long startingTimestamp)
    {
        return base.GetElapsedTime(startingTimestamp);
    }

    TimeSpan ISynchronizedTimeProvider.GetElapsedTime(long startingTimestamp, long endingTimestamp)
    {
        return base.GetElapsedTime(startingTimestamp, endingTimestamp);
    }
    #endregion
}
