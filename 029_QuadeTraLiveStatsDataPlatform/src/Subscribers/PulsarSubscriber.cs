/*
 * Forwards Pulsar messages for a single fixture to a command sender. SubscribeAsync opens an
 * exclusive, non-durable consumer keyed by the fixture id and can first reposition it through
 * SeekAsync. It then receives messages until cancelled, skipping those whose Avro-decoded key
 * names another fixture or an unlisted source. Each accepted message is sent, acknowledged, its id
 * saved to storage, and counted through ProgressChanged. The consumer and key serializer are held
 * in fields, so IsConnectedAsync reports on the live subscription, and both are released when
 * SubscribeAsync ends.
 */
using System.Globalization;
using com.quadetra.dataplatform;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Models.Arguments;
using QuadeTra.LiveStats.DataPlatform.Pulsar;
using QuadeTra.LiveStats.DataPlatform.Senders;
using QuadeTra.LiveStats.DataPlatform.Serializers;
using QuadeTra.LiveStats.DataPlatform.Settings;
using QuadeTra.LiveStats.DataPlatform.Storage;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Pulsar.Client.Api;
using Pulsar.Client.Common;

namespace QuadeTra.LiveStats.DataPlatform.Subscribers;

public sealed class PulsarSubscriber : IDataPlatformSubscriber, IAsyncDisposable
{
    private readonly ILogger<PulsarSubscriber> _logger;
    private readonly IOptions<PulsarSettings> _options;
    private readonly IPulsarFactory _pulsarFactory;
    private readonly TimeProvider _timeProvider;
    private readonly IDataPlatformCommandSender _commandSender;
    private readonly IDataPlatformStorage _dataPlatformStorage;
    private readonly IPulsarSerializerFactory _pulsarSerializerFactory;
    /// <summary>
    /// Null until SubscribeAsync creates the consumer, and null again after DisposeAsync.
    /// </summary>
    private IConsumer<byte[]>? _consumer;
    private IPulsarSerializer<StandardizedZoneKey>? _keySerializer;

    /// <summary>
    /// Counts only forwarded messages, not skipped ones, and is never reset for the life of the
    /// instance.
    /// </summary>
    private int _subscribedMessagesCount;
    public event EventHandler<SubscriberProgressEventArgs>? ProgressChanged;

    public PulsarSubscriber(ILogger<PulsarSubscriber> logger, IOptions<PulsarSettings> options, IPulsarFactory pulsarFactory, TimeProvider timeProvider, IDataPlatformCommandSender commandSender, IDataPlatformStorage dataPlatformStorage, IPulsarSerializerFactory pulsarSerializerFactory)
    {
        _logger = logger;
        _options = options;
        _pulsarFactory = pulsarFactory;
        _timeProvider = timeProvider;
        _commandSender = commandSender;
        _dataPlatformStorage = dataPlatformStorage;
        _pulsarSerializerFactory = pulsarSerializerFactory;
    }

    public async Task SubscribeAsync(SubscriberContext context, CancellationToken cancellationToken)
    {
        var fixtureId = context.FixtureId;
        try
        {
            // Create new subscription
            _consumer = await _pulsarFactory.CreateConsumerAsync(new PulsarFactoryConsumerContext
            {
                FixtureId = fixtureId,
                SubscriptionIdentifier = fixtureId,
                SubscriptionType = SubscriptionType.Exclusive,
                SubscriptionMode = SubscriptionMode.NonDurable
            });
            _keySerializer = _pulsarSerializerFactory.CreateKeySerializer<StandardizedZoneKey>(fixtureId);
            _logger.LogInformation("[{fixtureId}] Pulsar consumer was created.", fixtureId);

            if (_options.Value.IsSubscriptionResetEnabled)
            {
                await SeekAsync(context, _consumer);
            }

            while (cancellationToken.IsCancellationRequested is false)
            {
                // When the token is cancelled while waiting, this throws
                // OperationCanceledException, which the handler below treats as a normal stop.
                var message = await _consumer.ReceiveAsync(cancellationToken);
                var zoneKey = await _keySerializer.DeserializeAvroAsync(message.Key, message.HasBase64EncodedKey);
                // Messages for other fixtures are acknowledged so they are not redelivered, but
                // they are not forwarded, stored or counted.
                if (zoneKey.fixtureId != fixtureId)
                {
                    await _consumer.AcknowledgeAsync(message.MessageId);
                    continue;
                }

                // Same handling for sources missing from the configured ConsumerSources list.
                if (_options.Value.ConsumerSources.Contains(zoneKey.sourceId) is false)
                {
                    await _consumer.AcknowledgeAsync(message.MessageId);
                    continue;
                }

                var key = _keySerializer.SerializeJson(zoneKey);
                _logger.LogInformation("[{fixtureId}] Pulsar message received: {messageId}, {key}.", fixtureId, message.MessageId, key);
                // Acknowledgement comes only after a successful send, so if SendAsync throws, the
                // message stays unacknowledged and the exception leaves the loop.
                await _commandSender.SendAsync(fixtureId, message.Data);
                await _consumer.AcknowledgeAsync(message.MessageId);
                _logger.LogInformation("[{fixtureId}] Pulsar message acknowledged: {messageId}.", fixtureId, message.MessageId);
                // Store messageId of last message as plain data to avoid differences between seek implementations.
                _dataPlatformStorage.StoreSubscribedMessageId(fixtureId, message.MessageId.ToString(), message.MessageId.ToByteArray());
                RaiseProgressChanged(fixtureId);
            }
        }
        catch (OperationCanceledException)
        {
            // Not rethrown, so a cancelled subscription completes normally for the caller.
            _logger.LogInformation("[{fixtureId}] Pulsar subscribe was cancelled.", fixtureId);
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Error while receiving pulsar messages.", fixtureId);
            // Other errors are logged and rethrown after the finally block releases the consumer.
            throw;
        }
        finally
        {
            _logger.LogInformation("[{fixtureId}] Pulsar subscribe was stopped.", fixtureId);
            // Runs on every exit path, so this instance cannot receive again until SubscribeAsync
            // is called once more.
            await DisposeAsync();
        }
    }

    public async Task<bool> IsConnectedAsync()
    {
        // False before SubscribeAsync has created a consumer and after disposal.
        return _consumer is not null && await _consumer.IsConnected();
    }

    public async ValueTask DisposeAsync()
    {
        // Fields are nulled after release, so a second call does nothing.
        if (_consumer is not null)
        {
            await _consumer.DisposeAsync();
            _consumer = null;
        }

        _keySerializer?.Dispose();
        _keySerializer = null;
    }

    private async Task SeekAsync(SubscriberContext context, IConsumer<byte[]> consumer)
    {
        var fixtureId = context.FixtureId;
        var lastSubscribedMessageId = context.LastSubscribedMessageId;
        var startTimeUtc = context.StartTimeUtc;
        var lastUpdatedTimeUtc = context.LastUpdatedTimeUtc;
        // Seek priority: a stored message id first, then the last update time, then the start time
        // minus an offset.
        if (lastSubscribedMessageId.Length > 0)
        {
            var messageId = MessageId.FromByteArray(lastSubscribedMessageId);
            await consumer.SeekAsync(_ => SeekType.NewMessageId(MessageId.FromByteArray(lastSubscribedMessageId)));
            _logger.LogInformation("[{fixtureId}] Pulsar consumer was seeked by message Id {messageId}.", fixtureId, messageId);
        }
        else if (lastUpdatedTimeUtc.HasValue)
        {
            var utcNow = _timeProvider.UtcNow();
            // A last update time that is not in the past leads to no seek and no log entry.
            if (utcNow > lastUpdatedTimeUtc)
            {
                await consumer.SeekAsync(_ => SeekType.NewTimestamp(lastUpdatedTimeUtc.Value.ToUnixTimeMilliseconds()));
                _logger.LogInformation("[{fixtureId}] Pulsar consumer was seeked by last updated timeStampUtc {timeStamp}.", fixtureId, lastUpdatedTimeUtc.Value.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
            }
        }
        else
        {
            if (startTimeUtc.HasValue)
            {
                // Example: a start time of 15:00 with a 10-minute offset seeks to 14:50, provided
                // that moment has already passed.
                var startTimeWithOffsetUtc = startTimeUtc.Value - _options.Value.SubscriptionResetTimeOffset;
                var utcNow = _timeProvider.UtcNow();
                if (utcNow > startTimeWithOffsetUtc)
                {
                    await consumer.SeekAsync(_ => SeekType.NewTimestamp(startTimeWithOffsetUtc.ToUnixTimeMilliseconds()));
                    _logger.LogInformation("[{fixtureId}] Pulsar consumer was seeked by start time timeStampUtc {timeStamp}.", fixtureId, startTimeWithOffsetUtc.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
                }
            }
            else
            {
                // Reached only when every seek source is absent.
                _logger.LogInformation("[{fixtureId}]:[{startTimeUtc}] Pulsar consumer NOT seeked - no messageId and startTimeUtc is null or in future.", fixtureId, startTimeUtc);
            }
        }
    }

    private void RaiseProgressChanged(string fixtureId)
    {
        try
        {
            var args = new SubscriberProgressEventArgs
            {
                FixtureId = fixtureId,
                SubscribedMessagesCount = ++_subscribedMessagesCount
            };
            ProgressChanged?.Invoke(this, args);
        }
        catch (Exception e)
        {
            // Handler exceptions are logged and swallowed, so a failing subscriber to
            // ProgressChanged does not stop the receive loop.
            _logger.LogError(e, "Error when handling {eventName}.", nameof(RaiseProgressChanged));
        }
    }
}
