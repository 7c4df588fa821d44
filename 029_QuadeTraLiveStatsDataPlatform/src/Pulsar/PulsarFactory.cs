/*
 * Builds Pulsar consumers, data producers and heartbeat producers on one PulsarClient held in a
 * field. Every create call goes through GetClientAsync, which builds the client when none exists
 * or, unless the context asks for a single client, when the context's fixture differs from the one
 * the client was built for. Building fetches an authentication handler for the fixture and is
 * serialized by a one-slot semaphore with a repeated check. Topics, batching, timeouts and the
 * subscription prefix come from PulsarSettings.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataPlatform.Authentication;
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Settings;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Pulsar.Client.Api;
using Pulsar.Client.Common;
using PulsarClient = Pulsar.Client.Api.PulsarClient;

namespace QuadeTra.LiveStats.DataPlatform.Pulsar
{
    public sealed class PulsarFactory : IPulsarFactory, IAsyncDisposable
    {
        private readonly ILogger<PulsarFactory> _logger;
        private readonly IOptions<PulsarSettings> _options;
        private readonly IClientAuthHandlerProvider _authHandlerProvider;
        /// <summary>
        /// One slot, guarding _client and _clientFixtureId together.
        /// </summary>
        private readonly SemaphoreSlim _clientSemaphoreSync = new(1, 1);
        private PulsarClient _client;
        /// <summary>
        /// Fixture the current client was built for; null fixture ids are compared as empty.
        /// </summary>
        private string _clientFixtureId = string.Empty;

        public PulsarFactory(
            ILoggerFactory loggerFactory,
            IOptions<PulsarSettings> options,
            IClientAuthHandlerProvider authHandlerProvider)
        {
            _logger = loggerFactory.CreateLogger<PulsarFactory>();
            _options = options;
            _authHandlerProvider = authHandlerProvider;
            if (_options.Value.IsPulsarClientLoggingEnabled)
            {
                // PulsarClient.Logger is static, so this affects every client in the process.
                PulsarClient.Logger = loggerFactory.CreateLogger<PulsarClient>();
            }
        }

        public async Task<IConsumer<byte[]>> CreateConsumerAsync(PulsarFactoryConsumerContext context)
        {
            var client = await GetClientAsync(context);
            // Prefix plus identifier, e.g. prefix "live-" and identifier "abc" give "live-abc".
            var subscriptionName = $"{_options.Value.SubscriptionNamePrefix}{context.SubscriptionIdentifier}";
            // A fresh GUID name per consumer keeps names unique; Latest makes a new subscription
            // start at messages arriving after it is created.
            var builder = client.NewConsumer()
                .ConsumerName(Guid.NewGuid().ToString())
                .SubscriptionType(context.SubscriptionType)
                .SubscriptionInitialPosition(SubscriptionInitialPosition.Latest)
                .SubscriptionMode(context.SubscriptionMode)
                .SubscriptionName(subscriptionName)
                .Topic(_options.Value.ConsumerTopic)
                .AutoUpdatePartitions(false)
                .AutoUpdateInterval(TimeSpan.FromSeconds(60))
                .EnableRetry(false);

            // Applied only when the context supplies one; otherwise the library default is kept.
            if (context.KeySharedPolicy is not null)
            {
                builder = builder.KeySharedPolicy(context.KeySharedPolicy);
            }

            return await builder.SubscribeAsync();
        }

        public async Task<IProducer<byte[]>> CreateProducerAsync(PulsarFactoryProducerContext context)
        {
            var client = await GetClientAsync(context);
            _logger.LogInformation("Creating Pulsar producer.");
            var producerName = Guid.NewGuid().ToString();
            var builder = client.NewProducer().ProducerName(producerName)
                .Topic(_options.Value.ProducerTopic)
                .AutoUpdatePartitions(false)
                .AutoUpdateInterval(TimeSpan.FromSeconds(60));
            // Batching is enabled only when settings are configured; otherwise the builder's
            // default applies, as for SendTimeout below.
            if (_options.Value.ProducerBatchingSettings is { } batchingSettings)
            {
                builder = ApplyBatchingSettings(builder, batchingSettings);
            }

            if (_options.Value.MessageSendTimeout.HasValue)
            {
                builder = builder.SendTimeout(_options.Value.MessageSendTimeout.Value);
            }

            return await builder.CreateAsync();
        }

        /// <summary>
        /// Same steps as CreateProducerAsync but with the heartbeat topic, batching and timeout
        /// settings.
        /// </summary>
        public async Task<IProducer<byte[]>> CreateHeartbeatProducerAsync(PulsarFactoryHeartbeatContext context)
        {
            var client = await GetClientAsync(context);
            _logger.LogInformation("Creating Pulsar heartbeat producer.");
            var producerName = Guid.NewGuid().ToString();
            var builder = client.NewProducer().ProducerName(producerName)
                .Topic(_options.Value.HeartbeatTopic)
                .AutoUpdatePartitions(false)
                .AutoUpdateInterval(TimeSpan.FromSeconds(60));
            if (_options.Value.HeartbeatBatchingSettings is { } batchingSettings)
            {
                builder = ApplyBatchingSettings(builder, batchingSettings);
            }

            if (_options.Value.HeartbeatSendTimeout.HasValue)
            {
                builder = builder.SendTimeout(_options.Value.HeartbeatSendTimeout.Value);
            }

            return await builder.CreateAsync();
        }

        private static ProducerBuilder<byte[]> ApplyBatchingSettings(
            ProducerBuilder<byte[]> builder,
            BatchingSettings batchingSettings)
        {
            // The delay setting is in milliseconds, e.g. 50 becomes a 50 ms TimeSpan.
            return builder.EnableBatching(true)
                .BatchingMaxMessages(batchingSettings.BatchingMaxMessages)
                .BatchingMaxBytes(batchingSettings.BatchingMaxBytes)
                .BatchingMaxPublishDelay(TimeSpan.FromMilliseconds(batchingSettings.BatchingMaxPublishDelayMilliseconds));
        }

        private async Task CreateClientAsync(PulsarFactoryContext context)
        {
            // Unlocked check so the usual call, with a matching client, skips the semaphore.
            if (!ShouldRecreateClient(context))
            {
                return;
            }

            var fixtureId = context.FixtureId ?? string.Empty;
            if (string.IsNullOrEmpty(fixtureId))
            {
                _logger.LogInformation("Creating Pulsar client.");
            }
            else
            {
                _logger.LogInformation("[{fixtureId}] Creating Pulsar client.", fixtureId);
            }

            await _clientSemaphoreSync.WaitAsync();
            try
            {
                // Repeated under the lock because another caller may have built a matching client
                // while this one waited.
                if (!ShouldRecreateClient(context))
                {
                    return;
                }

                _client = await BuildClientAsync(context);
                _clientFixtureId = fixtureId;
            }
            finally
            {
                _clientSemaphoreSync.Release();
            }

            // Checked after the lock is released so the exception carries the fixture id.
            if (_client is null)
            {
                throw new InvalidOperationException(string.IsNullOrEmpty(fixtureId)
                    ? "Client can not be created."
                    : $"[{fixtureId}] Client can not be created.");
            }
        }

        private async Task<PulsarClient> GetClientAsync(PulsarFactoryContext context)
        {
            // Loops because a caller with another fixture can replace the client between
            // CreateClientAsync and taking the lock; it returns only once the client fits this
            // context under the lock.
            while (true)
            {
                await CreateClientAsync(context);
                await _clientSemaphoreSync.WaitAsync();
                try
                {
                    if (!ShouldRecreateClient(context))
                    {
                        return _client;
                    }
                }
                finally
                {
                    _clientSemaphoreSync.Release();
                }
            }
        }

        private bool ShouldRecreateClient(PulsarFactoryContext context)
        {
            var fixtureId = context.FixtureId ?? string.Empty;
            // E.g. a client built for fixture "A" and a context for "B": rebuilt when
            // UseSingleClient is false, reused when it is true.
            return _client is null || (!context.UseSingleClient && _clientFixtureId != fixtureId);
        }

        private async Task<PulsarClient> BuildClientAsync(PulsarFactoryContext context)
        {
            // The handler is requested per fixture id, so clients for different fixtures can
            // authenticate differently.
            var authHandler = await _authHandlerProvider.GetAuthenticationHandlerAsync(context.FixtureId);

            var builder = new PulsarClientBuilder()
                .ServiceUrl(_options.Value.ServiceUrl)
                .Authentication(authHandler);
            if (_options.Value.OperationTimeout.HasValue)
            {
                builder = builder.OperationTimeout(_options.Value.OperationTimeout.Value);
            }

            return await builder.BuildAsync();
        }

        /// <summary>
        /// Only the client held at this moment is closed.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            _clientSemaphoreSync.Dispose();
            if (_client is not null)
            {
                await _client.CloseAsync();
            }
        }
    }
}
