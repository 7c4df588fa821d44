using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Synchronization.Time;

/// <summary>
/// A background worker that periodically triggers time synchronization with a remote source.
/// </summary>
/// <param name="synchronizer">The time synchronizer implementation to trigger.</param>
/// <param name="options">Configuration options including the synchronization frequency.</param>
/// <param name="logger">Logger for reporting synchronization status and errors.</param>
public sealed class TimeSynchronizationWorker(
    ITimeSynchronizer synchronizer,
    TimeSynchronizationOptions options,
    ILogger<TimeSynchronizationWorker> logger) : BackgroundService
{
    /// <summary>
    /// Executes the background task that periodically synchronizes the local clock with the remote time source.
    /// </summary>
    /// <param name="stoppingToken">A token that signals when the service should stop.</param>
    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        logger.LogInformation("Starting {WorkerName}", nameof(TimeSynchronizationWorker));

        // The first sync runs before the timer is created, so startup does not wait one full
        // SyncInterval; this call ignores stoppingToken.
        await synchronizer.SynchronizeAsync();

        // PeriodicTimer throws on a zero or negative interval, so SyncInterval must be positive.
        var timer = new PeriodicTimer(options.SyncInterval);
        try {
            // Ticks do not stack during a long sync: a slow SynchronizeAsync (retries never stop)
            // delays the next sync instead of running syncs side by side.
            while (await timer.WaitForNextTickAsync(stoppingToken)) {
                await synchronizer.SynchronizeAsync();
            }
        }
        catch (OperationCanceledException) {
            // Cancellation during a wait is the normal shutdown path, so it is logged at debug
            // level and not passed on.
            logger.LogDebug("Periodic time synchronization cancelled");
        }
        finally {
            timer?.Dispose();
        }
    }
}
