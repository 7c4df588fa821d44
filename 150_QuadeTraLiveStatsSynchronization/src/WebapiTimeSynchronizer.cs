using System;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Synchronization.Client.V1;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Retry;

namespace QuadeTra.LiveStats.Synchronization.Time;

/// <summary>
/// An implementation of <see cref="ITimeSynchronizer"/> that retrieves the UTC time from a remote WebAPI and calculates the offset of the system clock against that time.
/// </summary>
/// <param name="synchronizationClient">The API client used to communicate with the remote time source.</param>
/// <param name="logger">Logger.</param>
/// <param name="maxRetryTimeInSeconds">Maximum time between remote time retries.</param>
public sealed class WebapiTimeSynchronizer(ISynchronizationClient synchronizationClient, ILogger<WebapiTimeSynchronizer> logger, double maxRetryTimeInSeconds) : ITimeSynchronizer
{
    private readonly ILogger<WebapiTimeSynchronizer> _logger = logger;
    private bool _isSyncInProgress = false;
    private readonly object _syncLock = new();

    /// <summary>
    /// Broadcasts the new offset after a remote time retrieval is successful.
    /// </summary>
    public event EventHandler<TimeSpan>? OffsetUpdated;

    /// <summary>
    /// Asynchronously synchronizes the current time with the remote source.
    /// </summary>
    /// <remarks>If a synchronization operation is already in progress, the method logs a debug message and
    /// returns immediately without performing another synchronization. This method logs information before, during, and
    /// after the synchronization operation. The synchronization operation itself is performed by the internal
    /// SyncInternal method.</remarks>
    /// <returns>A task that represents the asynchronous synchronization operation.</returns>
    public async Task SynchronizeAsync()
    {
        // Overlapping calls return at once instead of queuing, and the lock covers only the flag,
        // never the await.
        lock (_syncLock) {
            if (_isSyncInProgress) {
                _logger.LogDebug("Time synchronization already running. Dropping sync request.");
                return;
            }
            _isSyncInProgress = true;
        }

        try {
            _logger.LogDebug("Starting remote time sync job.");
            await SyncInternal();
        }
        catch (Exception e) {
            _logger.LogError(e, "Unhandled exception during remote sync job.");
        }
        finally {
            lock (_syncLock) {
                // Clearing the flag in finally means a thrown sync never blocks later calls.
                _isSyncInProgress = false;
            }
        }
    }

    #region private methods
    private async Task SyncInternal()
    {
        // These defaults are replaced on success; the policy retries until it succeeds, so the
        // offset below always comes from a completed request.
        var roundTripLatency = TimeSpan.Zero;
        var remoteDateTime = DateTimeOffset.UtcNow;
        var localDateTime = DateTimeOffset.UtcNow;

        await CreateExponentialBackoffRetryPolicy()
            .ExecuteAsync(async () =>
            {
                var startTimestamp = Stopwatch.GetTimestamp();

                // Each attempt has its own 2 second timeout; a timeout throws and is retried like
                // any other error.
                remoteDateTime = await synchronizationClient.GetUtcNow(
                    Guid.NewGuid().ToString(),
                    new CancellationTokenSource(TimeSpan.FromSeconds(2)).Token);
                // Local time is taken after the response, so adding half the round trip assumes
                // the server stamped its time midway through it.
                localDateTime = DateTime.UtcNow;

                roundTripLatency = Stopwatch.GetElapsedTime(startTimestamp);
            });

        _logger.LogInformation("Remote UTC time obtained: {remoteTime}; Machine UTC: {localTime}; One directional network latency: {latency}.",
            remoteDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ", System.Globalization.CultureInfo.InvariantCulture),
            localDateTime.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ", System.Globalization.CultureInfo.InvariantCulture),
            roundTripLatency / 2);

        _logger.LogInformation("Raw offset (without latency): {rawOffset}", (remoteDateTime - localDateTime));

        // Example: remote 12:00:01.000, local 12:00:00.900 and a round trip of 80 ms give 0.100 +
        // 0.040 = 140 ms.
        var offset = remoteDateTime - localDateTime + roundTripLatency / 2;
        _logger.LogInformation("Total offset: {offset}.", offset);

        OffsetUpdated?.Invoke(this, offset);

        _logger.LogDebug("Time offset subscribers notified.");
    }

    private AsyncRetryPolicy CreateExponentialBackoffRetryPolicy() => Policy
        .Handle<Exception>()
        .WaitAndRetryForeverAsync(
            retry =>
            {
                // Example: with a maximum of 30 s, log2 is about 4.9, so waits go 1, 2, 4, 8, 16 s
                // and then stay at 30 s.
                var maxRetryTimeInPowerOfTwo = Math.Log2(maxRetryTimeInSeconds);

                // Capping by exponent rather than by the result keeps Math.Pow from growing
                // without limit as retries go on forever.
                return TimeSpan.FromSeconds(retry - 1 > maxRetryTimeInPowerOfTwo ? maxRetryTimeInSeconds : Math.Pow(2, retry - 1));
            },
            (exception, _) =>
            {
                _logger.LogError(exception, "Could not get remote time. Retrying...");
            });
    #endregion
}
