/*
 * Publishes one fixture's messages to Ably and waits for each message's delivery result. A
 * per-fixture token keeper supplies the channel name and credentials, and a connection-pool
 * publisher built from it does the sending. Results arrive on the notification channel, which
 * Acknowledge reads until the message id matches. Token status drives a gate: an expired token
 * closes it so Publish blocks before sending, and a return from Expired to Valid rebuilds the
 * publisher and reopens it.
 */
using System.Threading.Channels;
using QuadeTra.Ably.ConnectionPool;
using QuadeTra.LiveStats.RemoteData.Ably.Exceptions;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Ably.Models;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.RemoteData.Ably;

public sealed class AblyPublisher : IAblyPublisher, IDisposable
{
    private readonly string _fixtureId;
    private readonly IOptions<AblyConfig> _options;
    private readonly Channel<MessagePublishFinished> _notificationChannel;
    private readonly IPublisherFactory<string> _publisherFactory;
    /// <summary>
    /// This field is not readonly because it is replaced when the token goes from Expired to Valid.
    /// </summary>
    private QuadeTra.Ably.ConnectionPool.IAblyPublisher<string> _publisher;
    private readonly ITokenKeeper _tokenKeeper;
    private readonly ILogger<AblyPublisher> _logger;
    /// <summary>
    /// The event starts signalled, so publishing is open until the first expiry is reported.
    /// </summary>
    private readonly ManualResetEvent _haltPublishingManualResetEvent = new(true);

    public AblyPublisher(
        string fixtureId,
        int? sportId,
        IOptions<AblyConfig> options,
        Channel<MessagePublishFinished> notificationChannel,
        IPublisherFactory<string> publisherFactory,
        ITokenKeeperFactory tokenKeeperFactory,
        ILogger<AblyPublisher> logger)
    {
        _fixtureId = fixtureId;
        _options = options;
        _notificationChannel = notificationChannel;
        _publisherFactory = publisherFactory;
        _logger = logger;
        _tokenKeeper = tokenKeeperFactory.Create(options, fixtureId, sportId);
        // The notification channel given to the client config is the same one Acknowledge reads.
        _publisher = publisherFactory.Create(new AblyClientConfig(fixtureId, _tokenKeeper, notificationChannel, options.Value.RetryEnabled, options.Value.LogLevel)); 
        
        _tokenKeeper.TokenStatusChanged += TokenKeeperOnTokenStatusChanged;
    }
    
    private void TokenKeeperOnTokenStatusChanged(TokenStatus currentStatus, TokenStatus pastStatus)
    {
        _logger.LogInformation("[{fixtureId}] Token status changed from {pastStatus} to {currentStatus}.", _fixtureId, pastStatus, currentStatus);

        // Only the Expired-to-Valid transition rebuilds the publisher; other moves to Valid keep
        // the current one. The gate is opened even if recreation throws, so publishing resumes
        // with whatever _publisher then holds.
        if (currentStatus == TokenStatus.Valid && pastStatus == TokenStatus.Expired)
        {
            _logger.LogDebug("[{fixtureId}] Recreating Ably publisher and resuming publishing.", _fixtureId);

            try
            {
                _publisher.Dispose();
                _publisher = _publisherFactory.Create(new AblyClientConfig(_fixtureId, _tokenKeeper, _notificationChannel, _options.Value.RetryEnabled, _options.Value.LogLevel));    
            }
            catch (Exception e)
            {
                _logger.LogError(e, "[{fixtureId}] Failed to recreate Ably publisher while resuming publishing.", _fixtureId);
            }
            _haltPublishingManualResetEvent.Set();
            _logger.LogDebug("[{fixtureId}] Publishing gate opened.", _fixtureId);
        }

        if (currentStatus == TokenStatus.Expired)
        {
            _logger.LogDebug("[{fixtureId}] Blocking publishing until a valid token is available.", _fixtureId);
            // After Reset, WaitOne in Publish blocks its thread until an Expired-to-Valid change
            // sets the event again.
            _haltPublishingManualResetEvent.Reset();
            _logger.LogDebug("[{fixtureId}] Publishing gate closed.", _fixtureId);
        }
    }

    public async Task<MessagePublishFinished> Publish(
        string fixtureId,
        string sportId,
        string source,
        string data,
        CancellationToken cancellationToken,
        string messageId,
        string correlationId = null)
    {
        var message = new Message<string>
        {
            MessageId = messageId,
            Name = source,
            ClientId = fixtureId,
            Channel = _tokenKeeper.ChannelName ?? throw new AblyPublisherException("Could not get channel."),
            Data = data,
            Encoding = "json",
            Headers = new Dictionary<string, string>
            {
                { "FixtureId", fixtureId },
                { "SourceId", source },
                { "SportId", sportId },
            }
        };
        
        if (correlationId != null)
        {
            message.Headers.Add("correlationId", correlationId);    
        }
        
        // This is a blocking wait that does not observe cancellationToken. While the gate is open
        // it returns at once.
        _haltPublishingManualResetEvent.WaitOne();
        
        await _publisher.PublishAsync(message);

        // The messageId placed on the message above is the value Acknowledge matches against.
        return await Acknowledge(fixtureId, messageId, cancellationToken);
    }

    public delegate AblyPublisher Factory(string fixtureId, int? sportId, IOptions<AblyConfig> options,
        Channel<MessagePublishFinished> notificationChannel, ILogger<AblyPublisher> logger);

    /// <summary>
    /// Reads the notification channel and consumes every result. Results whose MessageId differs
    /// are logged and discarded, so no other reader sees them. Returns the first match, or null if
    /// cancellation fires or the channel completes without one.
    /// </summary>
    private async Task<MessagePublishFinished> Acknowledge(string fixtureId, string messageId, CancellationToken cancellationToken)
    {
        try
        {
            while (await _notificationChannel.Reader.WaitToReadAsync(cancellationToken))
            {
                while (_notificationChannel.Reader.TryRead(out var result))
                {
                    var resultAsJson = JsonConvert.SerializeObject(result); // Leave serialized otherwise the object will be updated when returned. 
                    
                    if (result.MessageId != messageId)
                    {
                        _logger.LogInformation("[{fixtureId}] Ably message {messageId} acknowledgement ignored: {result}.", fixtureId, messageId, resultAsJson);
                        continue;
                    }
                    
                    _logger.LogInformation("[{fixtureId}] Ably message {messageId} acknowledgement accepted: {result}.", fixtureId, messageId, resultAsJson);
                
                    return result;
                }
            }
        }
        catch (OperationCanceledException)
        {
            _logger.LogInformation("[{fixtureId}] Ably message {messageId} acknowledgement timed out.", fixtureId, messageId);
        }

        _logger.LogInformation("[{fixtureId}] Ably message {messageId} acknowledgement not received.", fixtureId, messageId);
        return null;
    }

    public void Dispose()
    {
        // Unsubscribing first keeps a late status change from reaching the publisher or event
        // after they are disposed.
        _tokenKeeper.TokenStatusChanged -= TokenKeeperOnTokenStatusChanged;
        _tokenKeeper.Dispose();
        _publisher.Dispose();
        _haltPublishingManualResetEvent.Dispose();
    }
}
