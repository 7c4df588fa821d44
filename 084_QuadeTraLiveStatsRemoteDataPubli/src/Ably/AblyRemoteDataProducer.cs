/*
 * Publishes one fixture's events, messages, status messages and unified events to Ably through a
 * single publisher that the constructor obtains from the factory. Each public method builds a
 * message id, serializes its payload with JSON settings chosen for that kind of data, logs it and
 * passes it to ProduceAsync. ProduceAsync publishes under a timeout linked to the caller's token.
 * It turns a missing or unsuccessful acknowledgement, or any other exception, into
 * AblyRemoteDataProducerException. Dispose releases the publisher, so the producer cannot be used
 * after it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteData.Ably;
using QuadeTra.LiveStats.RemoteData.Ably.Extensions;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Contracts;
using QuadeTra.LiveStats.RemoteData.Publisher.Exceptions;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Ably;

public sealed class AblyRemoteDataProducer : IRemoteDataProducer
{
    /// <summary>
    /// Resolved once in the constructor and passed unchanged to every publish call.
    /// </summary>
    private readonly string _sportId;
    private readonly AblyConfig _config;
    private readonly ILogger<AblyRemoteDataProducer> _logger;
    private readonly IAblyPublisher _publisher;

    public AblyRemoteDataProducer(string fixtureId, int? sportId, IOptions<AblyConfig> options,
        ILogger<AblyRemoteDataProducer> logger, IAblyPublisherFactory publisherFactory)
    {
        _config = options.Value;
        _logger = logger;

        // The nullable sportId is turned into the string form through the config's GetSportId
        // extension.
        _sportId = _config.GetSportId(sportId);

        // The factory receives the raw nullable sportId, not the resolved _sportId string.
        _publisher = publisherFactory.Create(fixtureId, sportId, options);
    }

    public async Task ProduceEventAsync(string fixtureId, Event @event, CancellationToken cancellationToken)
    {
        // Events use the prefix E, so sequence 42 gives "E42". Messages use M and unified events
        // use UE, so the same number yields a distinct id for each kind of data.
        var messageId = $"E{@event.SequenceNo}";
        var message = JsonConvert.SerializeObject(@event, Serializer.DefaultSettings);

        _logger.LogInformation(
            "[{fixtureId}] Producing Ably {messageId} event. Sequence: {sequence}, Message: {message}.", fixtureId, messageId,
            @event.SequenceNo, message);

        // Metadata is optional, and without it the correlation id passed on is null.
        await ProduceAsync(fixtureId, message, messageId, @event.Metadata?.CorrelationId.ToString(), cancellationToken);
    }


    public async Task ProduceMessageAsync(string fixtureId, MessageDto message, CancellationToken cancellationToken)
    {
        var messageId = $"M{message.SequenceNo}";
        var serializedMessage = JsonConvert.SerializeObject(message, Serializer.DefaultSettings);

        _logger.LogInformation(
            "[{fixtureId}] Producing Ably {messageId} message. Sequence: {sequence}, Message: {message}.", fixtureId, messageId,
            message.SequenceNo, serializedMessage);

        message.SourceId = _config.Source;

        await ProduceAsync(fixtureId, serializedMessage, messageId, message.CorrelationId, cancellationToken);
    }


    public async Task ProduceMessageAsync(string fixtureId, IMessage message, CancellationToken cancellationToken)
    {
        var messageId = $"M{message.SequenceNo}";
        // Messages seen only through IMessage are serialized with SchemaSettings rather than
        // DefaultSettings and are sent with no correlation id.
        var serializedMessage = JsonConvert.SerializeObject(message, Serializer.SchemaSettings);

        _logger.LogInformation(
            "[{fixtureId}] Producing Ably {messageId} message. Sequence: {sequence}, Message: {message}.", fixtureId, messageId,
            message.SequenceNo, serializedMessage);

        await ProduceAsync(fixtureId, serializedMessage, messageId, null, cancellationToken);
    }

    public async Task ProduceStatusMessageAsync(string fixtureId, StatusMessageDto statusMessage, CancellationToken cancellationToken)
    {
        // Status messages carry no sequence number, so each one gets a fresh GUID as its id.
        var messageId = Guid.NewGuid().ToString();
        var serializedMessage = JsonConvert.SerializeObject(statusMessage, Serializer.DefaultSettings);

        _logger.LogInformation("[{fixtureId}] Producing Ably {messageId} status message. Message: {message}.", fixtureId, messageId,
            serializedMessage);

        statusMessage.SourceId = _config.Source;

        await ProduceAsync(fixtureId, serializedMessage, messageId, statusMessage.CorrelationId, cancellationToken);
    }

    public async Task ProduceUnifiedEventAsync(string fixtureId, UnifiedEvent unifiedEvent, CancellationToken cancellationToken)
    {
        var messageId = $"UE{unifiedEvent.SequenceNumber}";
        // Only unifiedEvent.Value is serialized, using UefSettings. The sequence number and
        // correlation id go to the publisher as the message id and correlation id instead.
        var message = JsonConvert.SerializeObject(unifiedEvent.Value, Serializer.UefSettings);

        _logger.LogInformation(
            "[{fixtureId}] Producing Ably {messageId} unified event. Sequence: {sequence}, Message: {message}.", fixtureId, messageId,
            unifiedEvent.SequenceNumber, message);

        await ProduceAsync(fixtureId, message, messageId, unifiedEvent.CorrelationId, cancellationToken);
    }

    /// <summary>
    /// Shared by every Produce method. It completes normally only when the publisher returns a
    /// successful acknowledgement, and throws AblyRemoteDataProducerException otherwise.
    /// </summary>
    private async Task ProduceAsync(string fixtureId, string message, string messageId, string correlationId,
        CancellationToken cancellationToken)
    {
        try
        {
            // The linked source cancels when the caller's token cancels or when
            // AcknowledgementTimeout elapses, whichever comes first. The using declaration
            // disposes it when the try block ends.
            using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

            cts.CancelAfter(_config.AcknowledgementTimeout);

            var acknowledgement = await _publisher.Publish(fixtureId, _sportId, _config.Source, message, cts.Token, messageId,
                correlationId);
            // A null acknowledgement is treated as not received and gets its own error text.
            if (acknowledgement == null) {
                throw new AblyRemoteDataProducerException(
                    $"[{fixtureId}] Ably message {messageId} acknowledgement not received.");
            }

            if (!acknowledgement.Succeeded)
            {
                _logger.LogInformation("[{fixtureId}] Ably message {messageId} acknowledgement not succeeded.", fixtureId, messageId);
                throw new AblyRemoteDataProducerException($"[{fixtureId}] Ably message {messageId} acknowledgement not succeeded.");
            }
        }
        catch (Exception ex) when (ex is not AblyRemoteDataProducerException)
        {
            _logger.LogError(ex, "[{fixtureId}] Ably message {messageId} producing failed.", fixtureId, messageId);
            throw new AblyRemoteDataProducerException($"[{fixtureId}] Ably message {messageId} producing failed.");
        }
    }

    public void Dispose()
    {
        _publisher.Dispose();
    }
}
