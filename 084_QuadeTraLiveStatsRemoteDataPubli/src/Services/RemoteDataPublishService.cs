/*
 * Queues remote data for one fixture and publishes it in the background, one item at a time,
 * through a producer made when publishing starts. The Write overloads put events, messages,
 * unified events and status messages onto one channel, and StartPublishing starts a task that
 * drains it in arrival order. Messages and unified events share one pair of written and published
 * marks, events another; items at or below the published mark are skipped, and both marks are
 * reported through PublishStatusChanged and GetRemoteDataPublisherProgress. Dispose cancels the
 * loop and closes the channel, so later writes throw.
 */
using System.Threading.Channels;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteData.Contracts;
using QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;
using QuadeTra.LiveStats.RemoteData.Publisher.Exceptions;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Models;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Retry;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Services;

// Used Channel mutable queue based on suggestions in https://devblogs.microsoft.com/dotnet/an-introduction-to-system-threading-channels/
public sealed class RemoteDataPublishService : IRemoteDataPublishService
{
    private readonly ILogger<IRemoteDataPublishService> _logger;
    /// <summary>
    /// Cancelled by Dispose; it ends both the wait for new data and the reading loop between items.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource;
    /// <summary>
    /// The single queue for every item type, so items of all types are produced in the order they
    /// were written.
    /// </summary>
    private readonly Channel<object> _channel;
    private readonly string _fixtureId;
    private readonly IRemoteDataProducerFactory _remoteDataProducerFactory;

    /// <summary>
    /// Created by StartPublishing before the reading task begins, and replaced whenever publishing
    /// is restarted.
    /// </summary>
    private IRemoteDataProducer _remoteDataProducer;
    /// <summary>
    /// Null until StartPublishing runs; the Write overloads raise PublishStatusChanged only once it
    /// is set.
    /// </summary>
    private Task _publishingTask;

    /// <summary>
    /// Highest message number handed out or written, for messages and unified events alike; set
    /// against the published mark it shows how far publishing lags.
    /// </summary>
    private int _lastWrittenMessageSequenceNo;
    /// <summary>
    /// Highest message number produced remotely, or the resume point passed to StartPublishing;
    /// queued items numbered at or below it are skipped.
    /// </summary>
    private int _lastPublishedMessageSequenceNo;

    /// <summary>
    /// Sequence number of the last event written, taken from the event itself.
    /// </summary>
    private int _lastWrittenEventSequenceNo;
    /// <summary>
    /// Last event number produced remotely, or the resume point from StartPublishing; events at or
    /// below it are skipped.
    /// </summary>
    private int _lastPublishedEventSequenceNo;

    public event EventHandler<PublishStatusChangedEventArgs> PublishStatusChanged;

    /// <summary>
    /// Makes taking a message number and queuing that message one step.
    /// </summary>
    private readonly object _lockObject = new object();

    public RemoteDataPublishService(
        string fixtureId,
        IRemoteDataProducerFactory remoteDataProducerFactory,
        ILogger<IRemoteDataPublishService> logger
    )
    {
        _fixtureId = fixtureId;
        _remoteDataProducerFactory = remoteDataProducerFactory;
        _logger = logger;
        // Only the publishing task reads, while Write may be called from several threads; being
        // unbounded, TryWrite fails only after Dispose has completed the writer.
        _channel = System.Threading.Channels.Channel.CreateUnbounded<object>(new UnboundedChannelOptions()
        {
            SingleWriter = false,
            SingleReader = true
        });
        _cancellationTokenSource = new CancellationTokenSource();
    }

    /// <summary>
    /// Events keep the sequence number they arrive with; an event for another fixture is logged and
    /// dropped without an exception.
    /// </summary>
    public void Write(Event @event)
    {
        if (@event.FixtureId != _fixtureId)
        {
            _logger.LogError("[{fixtureId}] Tried to publish event for different fixture - {eventFixtureId}", _fixtureId, @event.FixtureId);
            return;
        }

        if (_channel.Writer.TryWrite(@event))
        {
            // For example, writing event 12 makes progress show written 12 while published may
            // still be 9.
            _lastWrittenEventSequenceNo = @event.SequenceNo;
            // Before publishing starts no status is raised here; PublishMessagesAsync raises it
            // once at start for anything already written.
            if (_publishingTask != null)
            {
                RaisePublishStatusChanged(RemoteDataType.Event);
            }

            return;
        }

        _logger.LogError("[{fixtureId}] Tried to publish to a closed remote data publisher channel.", _fixtureId);
        throw new ChannelClosedException(Resource.ERROR_ChannelIsClosed);
    }

    /// <summary>
    /// Stamps this fixture's id and the next message number, e.g. with the counter at 7 the message
    /// gets 8.
    /// </summary>
    public void Write(MessageDto message)
    {
        message.FixtureId = _fixtureId;
        bool written;
        // Numbered and queued under one lock, so the queue holds messages in number order and
        // none is skipped as already published; the counter already holds the number.
        lock (_lockObject)
        {
            message.SequenceNo = NextMessageSequenceNo();
            written = _channel.Writer.TryWrite(message);
        }
        
        if (written)
        {
            if (_publishingTask != null)
            {
                RaisePublishStatusChanged(RemoteDataType.Message);
            }
            return;
        }

        _logger.LogInformation("[{fixtureId}] Tried to publish to a closed remote data publisher channel.", _fixtureId);
        throw new ChannelClosedException(Resource.ERROR_ChannelIsClosed);
    }

    /// <summary>
    /// Numbered and queued like the message overload, but the fixture id is left as the caller set
    /// it.
    /// </summary>
    public void Write(IMessage message)
    {
        bool written;
        lock (_lockObject)
        {
            message.SequenceNo = NextMessageSequenceNo();
            written = _channel.Writer.TryWrite(message);
        }
        if (written)
        {
            if (_publishingTask != null)
            {
                RaisePublishStatusChanged(RemoteDataType.Message);
            }
            return;
        }

        _logger.LogInformation("[{fixtureId}] Tried to publish to a closed remote data publisher channel.", _fixtureId);
        throw new ChannelClosedException(Resource.ERROR_ChannelIsClosed);
    }

    /// <summary>
    /// Status messages carry no sequence number: they change no marks, raise no status event and
    /// are never skipped as already published.
    /// </summary>
    public void Write(StatusMessageDto statusMessage)
    {
        statusMessage.FixtureId = _fixtureId;
        
        if (_channel.Writer.TryWrite(statusMessage))
        {
            return;
        }

        _logger.LogInformation("[{fixtureId}] Tried to publish to a closed remote data publisher channel.", _fixtureId);
        throw new ChannelClosedException(Resource.ERROR_ChannelIsClosed);
    }

    /// <summary>
    /// Unified events bring their own SequenceNumber and share the message marks, so they are
    /// compared against the same published mark as generated message numbers.
    /// </summary>
    public void Write(UnifiedEvent unifiedEvent)
    {
        if (_channel.Writer.TryWrite(unifiedEvent))
        {
            _lastWrittenMessageSequenceNo = unifiedEvent.SequenceNumber;
            if (_publishingTask != null)
            {
                RaisePublishStatusChanged(RemoteDataType.Message);
            }

            return;
        }

        _logger.LogInformation("[{fixtureId}] Tried to publish to a closed remote data publisher channel.", _fixtureId);
        throw new ChannelClosedException(Resource.ERROR_ChannelIsClosed);
    }

    /// <summary>
    /// A running task makes this a no-op; a finished one, whether completed, faulted or cancelled,
    /// is replaced by a new producer and task. With lastMessageSequenceNumber 5, queued messages 1
    /// to 5 are skipped; null counts as 0, so nothing is skipped.
    /// </summary>
    public void StartPublishing(int? sportId, int? lastEventSequenceNumber, int? lastMessageSequenceNumber)
    {
        if (_publishingTask is { IsCompleted: false }) return;

        this._lastPublishedMessageSequenceNo = lastMessageSequenceNumber ?? 0;
        this._lastPublishedEventSequenceNo = lastEventSequenceNumber ?? 0;
        _logger.LogInformation("[{fixtureId}] Starting remote message publishing.", _fixtureId);
        // The producer must exist before the task starts, since every handler calls it.
        _remoteDataProducer = _remoteDataProducerFactory.Create(_fixtureId, sportId);
        // If the token is already cancelled, the task never runs.
        _publishingTask = Task.Run(async () => { await PublishMessagesAsync(_channel.Reader); }, _cancellationTokenSource.Token);
    }

    /// <summary>
    /// The channel's single reader; it runs until the writer is completed and the queue is empty,
    /// or until cancellation throws.
    /// </summary>
    private async Task PublishMessagesAsync(ChannelReader<object> dataReader)
    {
        AsyncRetryPolicy publishPolicy = CreatePublishRetryPolicy();

        // Writes made before start raised no status change, so subscribers learn here of anything
        // pending, per type that has been written.
        if (_lastWrittenEventSequenceNo != 0 )
        {
            RaisePublishStatusChanged(RemoteDataType.Event); 
        }

        if (_lastWrittenMessageSequenceNo != 0)
        {
            RaisePublishStatusChanged(RemoteDataType.Message);
        }

        // WaitToReadAsync returns false only once the channel is completed and empty, which ends
        // the loop and logs the stop.
        while (
            // Loop waiting until there is data that can be read from the channel
            await dataReader.WaitToReadAsync(_cancellationTokenSource.Token))
        {
            while (
                // Loop reading from the channel queue until there is no data in channel.
                dataReader.TryRead(out var data)
            )
            {
                // Checked before each item, so Dispose stops the loop between items rather than
                // after the whole backlog.
                _cancellationTokenSource.Token.ThrowIfCancellationRequested();
                // Cases are tried in order, so an item matching several types goes to the first;
                // an item of any other type is read and dropped.
                switch (data)
                {
                    case StatusMessageDto statusMessage:
                        await HandleStatusMessagePublishAsync(statusMessage, publishPolicy, _cancellationTokenSource.Token);
                        break;

                    case MessageDto message:
                        await HandleMessagePublishAsync(message, publishPolicy, _cancellationTokenSource.Token);
                        break;
                    
                    case IMessage message:
                        await HandleMessagePublishAsync(message, publishPolicy, _cancellationTokenSource.Token);
                        break;
                    
                    case Event @event:
                        await HandleEventPublishAsync(@event, publishPolicy, _cancellationTokenSource.Token);
                        break;
                    
                    case UnifiedEvent unifiedEvent:
                        await HandleUnifiedEventPublishAsync(unifiedEvent, publishPolicy, _cancellationTokenSource.Token);
                        break;
                }
            }
        }

        _logger.LogInformation("[{fixtureId}] Stopping remote message publishing.", _fixtureId);
    }

    private async Task HandleStatusMessagePublishAsync(
        StatusMessageDto statusMessage,
        AsyncRetryPolicy publishPolicy,
        CancellationToken cancellationToken
    )
    {
        // Status messages are sent every time, with no sequence check and no mark to move.
        await publishPolicy.ExecuteAsync(
            _ => _remoteDataProducer?.ProduceStatusMessageAsync(_fixtureId, statusMessage, cancellationToken),
            _cancellationTokenSource.Token
        );
    }

    private async Task HandleMessagePublishAsync(
        MessageDto message,
        AsyncRetryPolicy publishPolicy,
        CancellationToken cancellationToken
    )
    {
        // For example, with the mark at 5, message 5 is skipped and message 6 is produced.
        if (_lastPublishedMessageSequenceNo >= message.SequenceNo)
        {
            return;
        }

        await publishPolicy.ExecuteAsync(
            _ => _remoteDataProducer?.ProduceMessageAsync(_fixtureId, message, cancellationToken),
            _cancellationTokenSource.Token
        );
        // The mark and status event move only after the produce call returns, so a failing message
        // holds back everything behind it while it is retried.
        _lastPublishedMessageSequenceNo = message.SequenceNo;
        RaisePublishStatusChanged(RemoteDataType.Message);
    }
    
    private async Task HandleMessagePublishAsync(
        IMessage message,
        AsyncRetryPolicy publishPolicy,
        CancellationToken cancellationToken
    )
    {
        if (_lastPublishedMessageSequenceNo >= message.SequenceNo)
        {
            return;
        }

        await publishPolicy.ExecuteAsync(
            _ => _remoteDataProducer?.ProduceMessageAsync(_fixtureId, message, cancellationToken),
            _cancellationTokenSource.Token
        );
        _lastPublishedMessageSequenceNo = message.SequenceNo;
        RaisePublishStatusChanged(RemoteDataType.Message);
    }

    private async Task HandleEventPublishAsync(
        Event @event,
        AsyncRetryPolicy publishPolicy,
        CancellationToken cancellationToken
    )
    {
        // Event numbers are compared only with the event mark, independent of message numbering.
        if (_lastPublishedEventSequenceNo >= @event.SequenceNo)
        {
            return;
        }

        await publishPolicy.ExecuteAsync(
            _ => _remoteDataProducer?.ProduceEventAsync(_fixtureId, @event, cancellationToken),
            _cancellationTokenSource.Token
        );
        _lastPublishedEventSequenceNo = @event.SequenceNo;
        RaisePublishStatusChanged(RemoteDataType.Event);
    }

    private async Task HandleUnifiedEventPublishAsync(
        UnifiedEvent unifiedEvent,
        AsyncRetryPolicy publishPolicy,
        CancellationToken cancellationToken
    )
    {
        // A unified event numbered 6 is skipped once message 6 has been published, as both use the
        // message mark.
        if (_lastPublishedMessageSequenceNo >= unifiedEvent.SequenceNumber)
        {
            return;
        }

        await publishPolicy.ExecuteAsync(
            _ => _remoteDataProducer?.ProduceUnifiedEventAsync(_fixtureId, unifiedEvent, cancellationToken),
            _cancellationTokenSource.Token
        );
        _lastPublishedMessageSequenceNo = unifiedEvent.SequenceNumber;
        RaisePublishStatusChanged(RemoteDataType.Message);
    }

    private AsyncRetryPolicy CreatePublishRetryPolicy()
    {
        // Retries only AblyRemoteDataProducerException, logging each failure, with no retry limit;
        // any other exception escapes the handler and ends the publishing task, which a later
        // StartPublishing call replaces.
        return Policy.Handle<AblyRemoteDataProducerException>()
            .WaitAndRetryForeverAsync(SleepDurationProvider, (exception, _) =>
        {
            _logger.LogError(exception, "[{FixtureId}] Could not produce remote data.", _fixtureId);
        });

        TimeSpan SleepDurationProvider(int retry)
        {
            // Delay doubles from one second: retries 1, 2, 3 and 6 wait 1, 2, 4 and 32 seconds;
            // from retry 7 (64 seconds) it stays at 40.
            var sleepDuration = Math.Pow(2, retry - 1);
            return TimeSpan.FromSeconds(sleepDuration > 40 ? 40 : sleepDuration);
        }
    }

    /// <summary>
    /// Returns the published and written marks for the chosen type; the fixtureId argument is only
    /// copied into the result, and types other than Message and Event throw ArgumentException.
    /// </summary>
    public RemoteDataPublisherProgress GetRemoteDataPublisherProgress(
        string fixtureId,
        RemoteDataType dataType
    )
    {
        RemoteDataPublisherProgress progress = dataType switch
        {
            RemoteDataType.Message => new RemoteDataPublisherProgress(
                fixtureId,
                _lastPublishedMessageSequenceNo,
                _lastWrittenMessageSequenceNo
            ),
            RemoteDataType.Event => new RemoteDataPublisherProgress(
                fixtureId,
                _lastPublishedEventSequenceNo,
                _lastWrittenEventSequenceNo
            ),
            _ => throw new ArgumentException("Not supported remote data type")
        };


        return progress;
    }

    /// <summary>
    /// Subscriber exceptions, and the one for an unsupported type, are logged and swallowed so they
    /// never break a Write call or the publishing loop.
    /// </summary>
    private void RaisePublishStatusChanged(RemoteDataType dataType)
    {
        try
        {
            var eventArgs = dataType switch
            {
                RemoteDataType.Message => new PublishStatusChangedEventArgs(_fixtureId, _lastPublishedMessageSequenceNo, _lastWrittenMessageSequenceNo, RemoteDataType.Message),
                RemoteDataType.Event => new PublishStatusChangedEventArgs(_fixtureId, _lastPublishedEventSequenceNo, _lastWrittenEventSequenceNo, RemoteDataType.Event),
                _ => throw new ArgumentException("Not supported remote data type")
            };
            PublishStatusChanged?.Invoke(this, eventArgs);
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "Error when handling {eventName}", nameof(PublishStatusChanged));
        }
    }

    /// <summary>
    /// The pre-increment makes the first number 1; Monitor locks are re-entrant, so calling this
    /// inside Write's lock does not block.
    /// </summary>
    private int NextMessageSequenceNo()
    {
        lock (_lockObject)
        {
            return ++_lastWrittenMessageSequenceNo;
        }
    }
    
    public void Dispose()
    {
        try
        {
            // Cancelling first stops the reading loop; completing the writer afterwards makes any
            // later Write throw ChannelClosedException, and a second Dispose finds the writer
            // completed and skips the wait.
            _cancellationTokenSource.Cancel();

            // Channel clean up
            if (_channel.Writer.TryComplete(null))
            {
                // try to wait for write message to finish publishing if any
                _channel.Reader.Completion.ContinueWith<Task>(async _ =>
                {
                    if (_publishingTask != null)
                    {
                        await _publishingTask.WaitAsync(TimeSpan.FromMilliseconds(100));
                    }

                    _publishingTask?.Dispose();
                }).Wait(1000);
            }

            // Exceptions from here on, as from disposing a second time, are swallowed.
            _cancellationTokenSource.Dispose();
            _remoteDataProducer?.Dispose();
        }
        catch
        {
            // do nothing, already disposed
        }
    }
}
