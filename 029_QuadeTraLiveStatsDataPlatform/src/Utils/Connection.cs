/*
 * Helpers for data platform connectivity: polling a connection check and building an unbounded
 * Polly retry policy with capped exponential backoff.
 */
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Retry;

namespace QuadeTra.LiveStats.DataPlatform.Utils;

public static class Connection
{
    public static async Task RefreshStatusAsync(Func<Task<bool>> isConnected, CancellationToken cancellationToken)
    {
        using var periodicTimer = new PeriodicTimer(TimeSpan.FromSeconds(2)); // Time between connection failure check.
        // Polls every 2 seconds until the check first succeeds, then falls through to the
        // 30-second loop, which calls the check and ignores its result.
        while (await isConnected() is false)
        {
            if (await periodicTimer.WaitForNextTickAsync(cancellationToken) is false)
            {
                break;
            }
        }

        using var periodicTimerSlow = new PeriodicTimer(TimeSpan.FromSeconds(30)); // Time between normal connection check.
        // With a cancelled token, WaitForNextTickAsync throws OperationCanceledException, so this
        // method ends by throwing rather than returning.
        while (await periodicTimerSlow.WaitForNextTickAsync(cancellationToken))
        {
            await isConnected();
        }
    }

    public static AsyncRetryPolicy CreateRetryPolicy(ILogger logger)
    {
        return Policy
            .Handle<Exception>()
            .WaitAndRetryForeverAsync(SleepDurationProvider,
                (exception, _) =>
                {
                    logger.LogError(exception, "Connection error to data platform.");
                });

        // Exponential backoff with initial 1 second delay.
        TimeSpan SleepDurationProvider(int retry)
        {
            // 30 seconds is maximum delay
            return TimeSpan.FromSeconds(retry > 5 ? 30 : Math.Pow(2, retry - 1));
        }
    }
}
