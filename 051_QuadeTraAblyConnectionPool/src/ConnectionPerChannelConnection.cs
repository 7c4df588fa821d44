using System.Diagnostics;
using System.Threading.Channels;
using IO.Ably;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;

namespace QuadeTra.Ably.ConnectionPool
{
    // Connection per channel is applicable when you need strict ordering guarantee but don't want
    // to pay the price in lost throughput by confirming delivery before sending next message
    // 'message -> immediately send -> next message from chanel -> wait for confirmation before sending -> messages queue behind'
    public sealed class ConnectionPerChannelConnection<T> : IDisposable
    {
        private readonly ILogger<ConnectionPerChannelConnection<T>> _logger;
        private readonly IRealtimeClient _realtimeClient;
        private readonly Channel<Message<T>> _memoryChannel;
        private readonly ConnectionPerChannelPublisherOptions _options;
        private readonly Channel<MessagePublishFinished>? _notificationChannel;
        internal IO.Ably.Realtime.IRealtimeChannel _channel = default!;

        // To detect redundant calls
        private bool disposedValue;

        public ConnectionPerChannelConnection(IRealtimeClient realtimeClient, ILogger<ConnectionPerChannelConnection<T>> logger,
            Channel<Message<T>> memoryChannel, ConnectionPerChannelPublisherOptions options, Channel<MessagePublishFinished>? notificationChannel = null)
        {
            this._realtimeClient = realtimeClient;
            _logger = logger;
            this._memoryChannel = memoryChannel;
            this._options = options;
            this._notificationChannel = notificationChannel;
        }

        public async Task StartAsync()
        {
            try
            {
                // No token here, so this loop ends only when the writer completes the channel, as
                // ScaleDown does for idle connections.
                while (await this._memoryChannel.Reader.WaitToReadAsync())
                {
                    // Stop waiting for a message after 100 milliseconds
                    var cts = new CancellationTokenSource(TimeSpan.FromMilliseconds(100));
                    cts.Token.ThrowIfCancellationRequested();
                    try
                    {
                        var message = await _memoryChannel.Reader.ReadAsync(cts.Token);

                        // The first message binds this connection to its channel. All later
                        // messages are published there whatever their Channel value, so each queue
                        // must carry one channel only.
                        _channel ??= _realtimeClient.Channels.Get(message.Channel);

                        if (this._options.RetryEnabled)
                        {
                            await this.PublishWithRetryAsync(message);
                        }
                        else
                        {
                            this.PublishWithoutRetry(message);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // In theory stuff could try us later. Never really happens practically
                    }
                    catch (Exception exc)
                    {
                        _logger.LogError(exc, exc.Message);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // In theory stuff could try us later. Never really happens practically
            }
        }

        private bool CanRetry(ErrorInfo error)
        {
            // Code 0 counts as retryable here, unlike RoundRobinConnection, which checks only the
            // status code.
            return error.Code == 0 || error.IsRetryableStatusCode();
        }

        /// <summary>
        /// Awaits each publish before reading the next message, so messages on this channel keep
        /// their order. Transient failures loop with no limit and no delay.
        /// </summary>
        internal async Task PublishWithRetryAsync<T2>(Message<T2> message)
        {
            var duration = Static.Histograms.PublishDuration.Measure();
            try
            {
                var startedAt = DateTime.UtcNow;
                bool isSent = false, isFailed = false;
                string errorMessage = string.Empty;
                // Starts at -1 so the first successful attempt leaves 0 retries. For example, two
                // retryable failures and then a success gives 2.
                int retryCount = -1;
                do
                {
                    message.Activity?.AddEvent(new ActivityEvent("PublishStart"));
                    var result = await _channel.PublishAsync(
                        new Message()
                        {
                            Name = message.Name,
                            ClientId = message.ClientId,
                            Data = message.Data,
                            Id = message.MessageId,
                            Encoding = message.Encoding,
                            Extras = new IO.Ably.Types.MessageExtras(
                                JToken.FromObject(
                                    new MessageExtras() { Headers = message.Headers }))
                        });

                    message.Activity?.AddEvent(new ActivityEvent("PublishFinish"));
                    result.IfFailure(
                        x => _logger.LogWarning("[{connectionId}][{channel}][{messageId}] Failed to send, retrying. {message}",
                        _realtimeClient.Connection?.Id, message.Channel, message.MessageId, x.Message));

                    if (result.IsFailure && !CanRetry(result.Error))
                    {
                        _logger.LogError(result.Error.InnerException, "Failed to send message and result indicates that it should not be retried, dropping message.");
                        // Setting isSent ends the loop on a non-retryable error. isFailed marks
                        // the message as dropped rather than delivered.
                        isSent = true;
                        isFailed = true;
                        // InnerException may be null, so the status description can be null.
                        errorMessage = result.Error.InnerException?.Message;
                    }
                    else
                    {
                        isSent = result.IsSuccess;
                        retryCount++;
                    }
                    // sent flag is for garantee of going forward in the pipeline
                    // we might want to remove this flag and introduce a limit for the
                    // retry attempts. This would garantee that messages would get back
                    // to us if our code does not complete the publish to ably
                    // We need to hand this to a different pipeline though
                    // so if want to implement that we need to be able to tell
                    // our upstream clients that message was not delivered (tcp send for example)
                } while (!isSent);

                message.Activity?.AddTag("retries", retryCount.ToString());
                message.Activity?.AddTag("otel.status_code", isFailed ? "ERROR" : "OK");

                if (isFailed)
                {
                    message.Activity?.AddTag("otel.status_description", errorMessage);
                }
                // The activity is disposed before being handed to the notification consumer, so
                // that consumer receives an already-stopped activity.
                message.Activity?.Dispose();

                if (this._notificationChannel != null)
                {
                    // WriteAsync waits when a bounded notification channel is full, which holds
                    // back publishing on this connection.
                    await this._notificationChannel.Writer.WriteAsync(new MessagePublishFinished()
                    {
                        Channel = message.Channel,
                        Activity = message.Activity,
                        Succeeded = !isFailed,
                        MessageId = message.MessageId,
                        Retries = retryCount,
                        StartedAt = startedAt,
                        FinishedAt = DateTime.UtcNow
                    });
                }
            }
            finally
            {
                duration?.Dispose();
            }
        }

        /// <summary>
        /// Fire-and-forget: the next message is read before this one is acknowledged. Completion is
        /// reported through HandleCallback on the library's callback thread.
        /// </summary>
        internal void PublishWithoutRetry<T2>(Message<T2> message)
        {
            var duration = Static.Histograms.PublishDuration.Measure();
            var startedAt = DateTime.UtcNow;

            message.Activity?.AddEvent(new ActivityEvent("PublishStart"));
            _channel.Publish(
                new Message()
                {
                    Name = message.Name,
                    ClientId = message.ClientId,
                    Data = message.Data,
                    Id = message.MessageId,
                    Encoding = message.Encoding,
                    Extras = new IO.Ably.Types.MessageExtras(
                        JToken.FromObject(
                            new MessageExtras() { Headers = message.Headers })),
                },
                    (success, info) => this.HandleCallback(success, info, message, duration, startedAt));
        }

        internal void HandleCallback<T2>(bool success, ErrorInfo info, Message<T2> message, IDisposable duration, DateTime startedAt)
        {
            if (!success)
            {
                // Connection is read without a null check here, unlike the retry path.
                _logger.LogError($"[{_realtimeClient.Connection.Id}][{message.Channel}][{message.MessageId}] {info.Message}");
            }

            duration.Dispose();
            message.Activity?.AddEvent(new ActivityEvent("PublishFinish"));
            message.Activity?.Dispose();

            // TryWrite never waits. If a bounded notification channel is full, the notice is lost.
            this._notificationChannel?.Writer.TryWrite(new MessagePublishFinished()
            {
                Channel = message.Channel,
                Activity = message.Activity,
                Succeeded = success,
                MessageId = message.MessageId,
                Retries = 0, // in this case we set it to 0 since we don't implement retries neither in code nor trough ably API (which https://github.com/ably/ably-dotnet/issues/396)
                StartedAt = startedAt,
                FinishedAt = DateTime.UtcNow
            });
        }

        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _logger.LogInformation("Closing ably realtime client connection {connectionId}", _realtimeClient.Connection?.Id);
                    // Detach runs before Close. _channel is null if no message was ever read.
                    this._channel?.Detach();
                    try
                    {
                        // The client may already be disposed elsewhere, so that case is logged
                        // instead of thrown.
                        _realtimeClient.Close();
                    }
                    catch (ObjectDisposedException) {
                        this._logger.LogWarning("Tried to close connection on a already disposed realtime client");
                    }
                }

                disposedValue = true;
            }
        }

        public void Dispose()
        {
            // Do not change this code. Put cleanup code in 'Dispose(bool disposing)' method
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
