/*
 * Tests heartbeat publishing in two ways. The first resolves the connectivity service from a
 * container built by Wiring.Builder, using a token that names a fresh channel, and then reads that
 * channel's history. The second drives the producer factory directly with a scripted publisher and
 * a ManualClock, so the reported state depends only on how many publishes are acknowledged and how
 * far the clock moves on each one. NoPublishState fills the container's need for a publish-state
 * service.
 */
using Autofac;
using IO.Ably.Rest;
using QuadeTra.Ably.ConnectionPool;
using QuadeTra.LiveStats.RemoteData.Ably;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Ably;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Models;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Registration;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;

namespace RemoteData.Tests;

public class HeartbeatTests
{
    /// <summary>
    /// Publish-state service whose events accept and drop every handler, so nothing subscribed to
    /// them is ever called.
    /// </summary>
    private sealed class NoPublishState : IHeartbeatPublishStateService
    {
        public event EventHandler<HeartbeatPublishStateEventArgs> HeartbeatPublishStarted { add { } remove { } }
        public event EventHandler<HeartbeatPublishStateEventArgs> HeartbeatPublishStopped { add { } remove { } }
    }

    /// <summary>Acknowledges the first publishes, then none; moves the clock on after each.</summary>
    private sealed class Publisher(int acknowledged, ManualClock clock, TimeSpan step) : IAblyPublisherFactory, IAblyPublisher
    {
        /// <summary>
        /// Returns itself for every fixture, so every producer from this factory shares the one
        /// acknowledgement counter and clock.
        /// </summary>
        public IAblyPublisher Create(string fixtureId, int? sportId, IOptions<AblyConfig> options) => this;

        public Task<MessagePublishFinished> Publish(string fixtureId, string sportId, string source, string data,
            CancellationToken cancellationToken, string messageId, string correlationId = null)
        {
            // Post-decrement: with acknowledged = 1 the first call sees 1 and succeeds, and the
            // second sees 0 and fails. With int.MaxValue the counter does not reach zero within a
            // test.
            var succeeded = acknowledged-- > 0;
            // With a 60-minute step the clock is already an hour past the acknowledged heartbeat,
            // well beyond the 200 ms Expiration set in Config.
            clock.Now += step;
            return Task.FromResult(new MessagePublishFinished { MessageId = messageId, Succeeded = succeeded });
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Period, Expiration and StopTimeout are overridden after construction. The 200 ms Expiration
    /// is what the theory's 60-minute clock step overshoots.
    /// </summary>
    private static AblyHeartbeatConfig Config() =>
        new("source-1", "heartbeat", "1", "v1", true, TimeSpan.FromSeconds(5), TimeSpan.FromHours(1), TimeSpan.FromMinutes(1))
        {
            Period = TimeSpan.FromMilliseconds(50), Expiration = TimeSpan.FromMilliseconds(200), StopTimeout = TimeSpan.FromSeconds(1)
        };

    [Fact]
    public async Task A_connection_check_publishes_heartbeats_to_the_channel_and_sees_them_alive()
    {
        // A fresh channel per run means the history read at the end holds only this run's
        // heartbeats.
        var channel = "heartbeat-" + Guid.NewGuid();
        var builder = Wiring.Builder(Tokens.For(channel));
        builder.RegisterModule(new AblyHeartbeatRegistrationModule(Config()));
        builder.RegisterType<NoPublishState>().As<IHeartbeatPublishStateService>();
        using var container = builder.Build();
        using var timeout = new CancellationTokenSource(TimeSpan.FromSeconds(10));

        var alive = await container.Resolve<IHeartbeatConnectivityService>().CheckConnectionIsAlive("42", 1, timeout.Token);

        Assert.True(alive);
        // Checks the fixture id inside the serialized payload of the first history entry.
        Assert.Contains("\"fixtureId\":\"42\"", (string)ChannelHistory.Of(channel)[0].Data);
    }

    [Theory]
    // Acknowledged heartbeats within their expiration: alive.
    [InlineData(int.MaxValue, 0, HeartbeatState.Alive)]
    // None acknowledged: lost.
    [InlineData(0, 0, HeartbeatState.Lost)]
    // One acknowledged, but the clock then passes its expiration: lost.
    [InlineData(1, 60, HeartbeatState.Lost)]
    public async Task The_state_follows_the_last_acknowledged_heartbeat(int acknowledged, int minutesPerPublish, HeartbeatState expected)
    {
        var clock = new ManualClock();
        var factory = new AblyHeartbeatProducerFactory(NullLogger<AblyHeartbeatProducer>.Instance, Options.Create(Config()),
            new Publisher(acknowledged, clock, TimeSpan.FromMinutes(minutesPerPublish)), clock);
        using var producer = factory.Create("42", 1);
        // TrySetResult keeps only the first refreshed state; later refreshes are ignored.
        var state = new TaskCompletionSource<HeartbeatState>();
        producer.HeartbeatStateRefreshed += (_, args) => state.TrySetResult(args.HeartbeatState);

        await producer.StartHeartbeatAsync();

        // WaitAsync bounds the wait, so a state that never comes fails the test after 5 seconds
        // instead of hanging.
        Assert.Equal(expected, await state.Task.WaitAsync(TimeSpan.FromSeconds(5)));
    }
}
