using System.Text;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Pulsar.Client.Common;
using QuadeTra.LiveStats.DataPlatform.Authentication;
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Publishers;
using QuadeTra.LiveStats.DataPlatform.Pulsar;
using QuadeTra.LiveStats.DataPlatform.Settings;
using Xunit;

namespace Services.Tests;

public class DataPlatformTests
{
    /// <summary>
    /// Returns the same token for every fixture, so authentication never waits on a token service.
    /// </summary>
    private sealed class FixedTokenProvider(Token token) : IAuthenticationTokenProvider
    {
        public Task<Token> GetTokenAsync(string fixtureId) => Task.FromResult(token);
        public void Dispose() { }
    }

    /// <summary>
    /// The consumer, producer and heartbeat topics all come from the one topic name. The null!
    /// values fill required settings that these tests give no values for.
    /// </summary>
    private static IOptions<PulsarSettings> Settings(string topic) => Options.Create(new PulsarSettings
    {
        SourceId = "source-1", SportId = 1, ServiceUrl = "pulsar://test", SchemaRegistryUrl = "http://registry.test",
        SchemaNameNormalizationForm = SchemaNameNormalizationForm.Dots, ConsumerTopic = topic, ConsumerSources = new[] { "source-1" },
        ProducerTopic = topic, ProducerBatchingSettings = null!, HeartbeatTopic = topic + "-hb", HeartbeatBatchingSettings = null!,
        IsSubscriptionResetEnabled = false, SubscriptionResetTimeOffset = TimeSpan.Zero, SubscriptionNamePrefix = "live-",
        ClientCredentialsOptions = null!, IsPulsarClientLoggingEnabled = false, OperationTimeout = null, MessageSendTimeout = null,
        HeartbeatSendTimeout = null
    });

    private static PulsarFactory Factory(string topic, Token token) =>
        new(NullLoggerFactory.Instance, Settings(topic), new TokenAuthHandlerProvider(new FixedTokenProvider(token)));

    [Fact]
    public async Task PublishedMessageReachesConsumerOfTheTopic()
    {
        // A Guid topic keeps each run's messages apart.
        var factory = Factory("persistent://public/default/" + Guid.NewGuid(), new Token(DateTime.UtcNow.AddHours(1), "token"));
        // The consumer subscribes before the publish so the message is delivered to it. A
        // non-durable subscription keeps no cursor on the broker after the test.
        var consumer = await factory.CreateConsumerAsync(new PulsarFactoryConsumerContext
        {
            FixtureId = "42", SubscriptionIdentifier = "42", SubscriptionType = SubscriptionType.Exclusive, SubscriptionMode = SubscriptionMode.NonDurable
        });
        await using var publisher = new PulsarPublisher(NullLogger<PulsarPublisher>.Instance, factory, TimeProvider.System);

        await publisher.PublishAsync(new StandardizedMessage
        {
            FixtureId = "42", SequenceNo = 1, Data = "goal",
            SerializeKey = () => Task.FromResult(Encoding.UTF8.GetBytes("key-42")),
            SerializeData = () => Task.FromResult(Encoding.UTF8.GetBytes("goal"))
        }, CancellationToken.None);

        // The token source cancels the receive if nothing arrives within 5 seconds.
        var message = await consumer.ReceiveAsync(new CancellationTokenSource(TimeSpan.FromSeconds(5)).Token);
        Assert.Equal("goal", Encoding.UTF8.GetString(message.Data));
        // The key bytes from SerializeKey come back Base64-encoded in Key, so they are decoded
        // before comparing with "key-42".
        Assert.Equal("key-42", Encoding.UTF8.GetString(Convert.FromBase64String(message.Key!)));
        Assert.True(await publisher.IsConnectedAsync());
    }

    [Fact]
    public async Task MessageWithoutKeySerializerIsNotSent()
    {
        var topic = "persistent://public/default/" + Guid.NewGuid();
        var producer = await Factory(topic, new Token(DateTime.UtcNow, "t")).CreateProducerAsync(new PulsarFactoryProducerContext { FixtureId = "42" });

        // Neither SerializeKey nor SerializeData is set; the ArgumentException is expected from
        // sending, not from creating the producer.
        await Assert.ThrowsAsync<ArgumentException>(() => producer.SendMessageAsync(
            new StandardizedMessage { FixtureId = "42", SequenceNo = 1, Data = "x" }, DateTimeOffset.UtcNow, NullLogger.Instance));
    }

    [Theory]
    [InlineData(null)]
    [InlineData("")]
    public async Task TokenAuthenticationNeedsFixture(string? fixtureId)
    {
        var provider = new TokenAuthHandlerProvider(new FixedTokenProvider(new Token(DateTime.UtcNow, "t")));

        // Both null and empty fixture ids must be rejected with Pulsar's AuthenticationException.
        await Assert.ThrowsAsync<Pulsar.Client.Api.AuthenticationException>(() => provider.GetAuthenticationHandlerAsync(fixtureId!));
    }
}
