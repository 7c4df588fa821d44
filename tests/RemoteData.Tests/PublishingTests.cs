/*
 * Exercises the remote-data publisher. A producer resolved through the publisher registration
 * module sends a message over Ably, and the test reads the token's channel history to check its
 * id, name, payload and headers. A token answer without a channel makes producing throw. The
 * round-robin scaling handler is fed a hand-made connection set and rate series, and the test
 * counts how many connections it asks to add or remove.
 */
using Autofac;
using IO.Ably.Rest;
using QuadeTra.Ably.ConnectionPool;
using QuadeTra.LiveStats.RemoteData.Contracts;
using QuadeTra.LiveStats.RemoteData.Publisher.Exceptions;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Registration;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;

namespace RemoteData.Tests;

public class PublishingTests
{
    /// <summary>
    /// Minimal message with a fixed aggregate id and correlation id, which the assertions look for
    /// in the sent payload and headers.
    /// </summary>
    private sealed class ScoreMessage() : MessageDto("game-1", "corr-1", DateTime.UtcNow)
    {
    }

    /// <summary>
    /// Each call builds a new container. Sport id 3 is the value later expected in the SportId
    /// header.
    /// </summary>
    private static IRemoteDataProducer Producer(Tokens tokens)
    {
        var builder = Wiring.Builder(tokens);
        builder.RegisterModule(new AblyPublisherRegistrationModule(Wiring.Config()));
        return builder.Build().Resolve<IRemoteDataProducerFactory>().Create("42", 3);
    }

    [Fact]
    public async Task A_message_goes_through_the_round_robin_pool_and_arrives_on_the_token_channel()
    {
        var channel = "domain-events-" + Guid.NewGuid();
        using var producer = Producer(Tokens.For(channel));

        await producer.ProduceMessageAsync("42", new ScoreMessage { SequenceNo = 7 }, CancellationToken.None);

        var sent = Assert.Single(ChannelHistory.Of(channel));
        // The message id follows from SequenceNo = 7.
        Assert.Equal("M7", sent.Id);
        Assert.Equal("source-1", sent.Name);
        Assert.Contains("\"AggregateId\":\"game-1\"", (string)sent.Data);
        Assert.Equal("3", (string)sent.Extras.Data["headers"]["SportId"]);
        Assert.Equal("corr-1", (string)sent.Extras.Data["headers"]["correlationId"]);
    }

    [Fact]
    public async Task Without_a_token_channel_producing_fails()
    {
        // An empty TokenResponse carries no channel name, so the producer has no channel to
        // publish on.
        using var producer = Producer(new Tokens(new QuadeTra.LiveStats.RemoteData.Ably.Models.TokenResponse()));

        await Assert.ThrowsAsync<AblyRemoteDataProducerException>(() =>
            producer.ProduceMessageAsync("42", new ScoreMessage { SequenceNo = 1 }, CancellationToken.None));
    }

    [Theory]
    // 2 connections at 50 msg/s give 100; 90 msg/s is 90 %, above 80 %: ceil((90 - 80) / 50) = 1 more.
    [InlineData(90, 1, 0)]
    // 170 msg/s is 170 %: ceil((170 - 80) / 50) = 2 more.
    [InlineData(170, 2, 0)]
    // 10 % is below the 20 % downscale threshold: the first tick only starts the wait, the next removes one.
    [InlineData(10, 0, 1)]
    // Between the thresholds nothing changes.
    [InlineData(50, 0, 0)]
    public void The_pool_scales_by_utilization(int messagesPerSecond, int added, int removed)
    {
        var options = Options.Create(new RoundRobinPublisherOptions
        {
            RateLimit = 50, UpscaleThreshold = 80, DownscaleThreshold = 20, MinimumPoolSize = 1, ScaledownAfter = TimeSpan.Zero
        });
        var handler = new RoundRobinScalingHandler<string>(NullLogger<RoundRobinScalingHandler<string>>.Instance, options);
        // The entries are null because only their count is used for capacity: two entries at
        // RateLimit 50 give 100 msg/s.
        handler.Connections["a"] = null;
        handler.Connections["b"] = null;
        // A single sample from one second ago is the load that utilization is computed from.
        handler.Series[DateTime.UtcNow.AddSeconds(-1)] = messagesPerSecond;
        int up = 0, down = 0;

        // Runs at most two ticks and stops after an upscale. A downscale needs the second tick
        // because the first only starts the ScaledownAfter wait, which is zero here.
        for (var tick = 0; tick < 2 && up == 0; tick++)
        {
            handler.CalculateUtilizationPercentage();
            handler.TryScale(() => up++, () => down++);
        }

        Assert.Equal((added, removed), (up, down));
    }
}
