/*
 * Checks that SynchronizedTimeProvider follows the server time reported through
 * WebapiTimeSynchronizer. A one-hour offset is taken up, a later 100 ms change leaves the
 * correction as it was, and a jump to two hours is applied. FakeWebapi answers every request with
 * the current UTC time plus the skew, as a JSON string in round-trip format.
 */
using QuadeTra.LiveStats.Synchronization.Client.V1;
using QuadeTra.LiveStats.Synchronization.Time;
using Microsoft.Extensions.Logging.Abstractions;
using Xunit;

namespace WebapiClient.Tests;

public class TimeSynchronizationTests
{
    [Fact]
    public async Task Provider_follows_the_server_clock_once_the_drift_passes_the_threshold()
    {
        var skew = TimeSpan.FromHours(1);
        // The lambda captures skew, so assigning it later changes what the server reports on the
        // next synchronization.
        var server = new FakeWebapi(_ => FakeWebapi.Json($"\"{DateTimeOffset.UtcNow + skew:O}\""));
        var (client, _, _) = server.Create();
        var synchronizer = new WebapiTimeSynchronizer(new SynchronizationClient(client), NullLogger<WebapiTimeSynchronizer>.Instance, 30);
        using var provider = new SynchronizedTimeProvider(synchronizer, TimeSpan.FromMinutes(5), TimeSpan.FromSeconds(1), NullLogger<SynchronizedTimeProvider>.Instance);

        await synchronizer.SynchronizeAsync();
        // After the first synchronization, the provider's time is expected within 500 ms of local
        // time plus one hour.
        Assert.InRange((provider.GetUtcNow() - DateTimeOffset.UtcNow - skew).Duration(), TimeSpan.Zero, TimeSpan.FromMilliseconds(500));

        var applied = provider.CurrentCorrection;
        skew += TimeSpan.FromMilliseconds(100);
        await synchronizer.SynchronizeAsync();
        // The 100 ms change is expected to leave the correction exactly as it was.
        Assert.Equal(applied, provider.CurrentCorrection);

        skew = TimeSpan.FromHours(2);
        await synchronizer.SynchronizeAsync();
        // After the jump, the correction is expected within 500 ms of two hours.
        Assert.InRange((provider.CurrentCorrection - skew).Duration(), TimeSpan.Zero, TimeSpan.FromMilliseconds(500));
        Assert.Equal("/api/v1/synchronization/time", server.DataRequests.First().RequestUri!.AbsolutePath);
    }
}
