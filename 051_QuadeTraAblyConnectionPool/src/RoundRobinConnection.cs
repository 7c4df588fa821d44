using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading.Channels;
using IO.Ably;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;

namespace QuadeTra.Ably.ConnectionPool
{
    /// <summary>
    /// Shares one realtime client across many channels. Channel handles are cached per name, and
    /// completed publishes are counted into the shared throughput series.
    /// </summary>
    public class RoundRobinConnection<T>
    {
        private readonly ILogger<RoundRobinConnection<T>> _logger;
        private readonly IRealtimeClient _realtimeClient;
        private readonly CancellationTokenSource _cts;
        private readonly Channel<Message<T>> _memoryChannel;
        private readonly RoundRobinPublisherOptions _options;
        private readonly ConcurrentDictionary<DateTime, int> _series;
        private readonly Channel<MessagePublishFinished>? _notificationChannel;
        /// <summary>
        /// A plain Dictionary is used because only the single StartAsync loop touches it.
        /// </summary>
        internal Dictionary<string, IO.Ably.Realtime.IRealtimeChannel> _channels;

        public RoundRobinConnection(ILogger<RoundRobinConnection<T>> logger, IRealtimeClient realtimeClient,
            ConcurrentDictionary<DateTime, int> series, Channel<Message<T>> memoryChannel,
            RoundRobinPublisherOptions options, Channel<MessagePublishFinished>? notificationChannel = null)
        {
            this._realtimeClient = realtimeClient;
            _logger = logger;
            _series = series;
            this._memoryChannel = memoryChannel;
            this._options = options;
            this._notificationChannel = notificationChannel;

            this._channels = new Dictionary<string, IO.Ably.Realtime.IRealtimeChannel>();
            this._cts = new CancellationTokenSource();
            // A new source cannot already be cancelled, so this line never throws.
            this._cts.Token.ThrowIfCancellationRequested();
        }

        // To detect redundant calls
        private bool _disposedValue;


        public void Stop()
        {
            this._cts.Cancel();
        }
        /// <summary>
        /// Starts writing to ably
        /// Handles global cancellation token requests
        /// </summary>
        /// <returns></returns>
        public async Task StartAsync()
        {
            try
            {
                // Stop and Dispose cancel this token, which ends the loop even while messages are
                // still queued.
                while (await _memoryChannel.Reader.WaitToReadAsync(this._cts.Token))
                {
                    try
                    {

                        var message = await _memoryChannel.Reader.ReadAsync(this._cts.Token);
                        // Channel handles are created on first use and kept for the life of the
                        // connection.
                        if (!_channels.ContainsKey(message.Channel))
                        {
                            // This has to be a full blown connection since messages might get dropped without it
                            _channels[message.Channel] = _realtimeClient.Channels.Get(message.Channel);
                        }

                        if (this._options.RetryEnabled)
                        {
                            await this.PublishWithRetryAsync(message);
                        }
                        else
                        {
                            PublishWithoutRetry(message);
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        // In theory stuff could try us later. Never really practically
                    }
                    catch (Exception exc)
                    {
                        _logger.LogError(exc, exc.Message);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // In theory stuff could try us later. Never really practically
            }
        }

        /// <summary>
        /// Retries without limit or delay while the error is retryable. Unlike the per-channel
        /// variant, code 0 is not treated as retryable.
        /// </summary>
        internal async Task PublishWithRetryAsync<T2>(Message<T2> message)
        {
            var duration = Static.Histograms.PublishDuration.Measure();
            try
            {
                var startedAt = DateTime.UtcNow;
                bool isSent = false, isFailed = false;
                string errorMessage = string.Empty;
                // Starts at -1 so that a first-try success records 0 retries.
                int retryCount = -1;
                // This do/while loop is for blocking publish api without callback
                // as well as for retries on failure (e.g. no internet connection)
                do
                {
                    message.Activity?.AddEvent(new ActivityEvent("PublishStart"));
                    var result = await _channels[message.Channel].PublishAsync(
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

                    result.IfFailure(x => _logger.LogWarning(
                        "[" + _realtimeClient.Connection?.Id + "][" + message.Channel + "][" + message.MessageId + "] " +
                        "Failed to send, retrying. " + x.Message));

                    // Non-retryable errors end the loop as a dropped message rather than being
                    // retried.
                    if (result.IsFailure && !result.Error.IsRetryableStatusCode())
                    {
                        _logger.LogError(result.Error.InnerException, "Failed to send message and result indicates that it should not be retried, dropping message.");
                        isSent = true;
                        isFailed = true;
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
                // Disposed before the notification is written, so consumers receive a stopped
                // activity.
                message.Activity?.Dispose();

                // Counts one completed publish, including dropped ones, in the bucket for the
                // current point in time. Concurrent connections share this dictionary, so
                // AddOrUpdate keeps the increment atomic.
                this._series.AddOrUpdate(Helper.GetCurrentPointInTime(), 1, (key, value) => value + 1);

                if (this._notificationChannel != null)
                {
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
        /// Does not wait for the acknowledgement. Ordering across a shared connection is not
        /// awaited here.
        /// </summary>
        internal void PublishWithoutRetry<T2>(Message<T2> message)
        {
            var duration = Static.Histograms.PublishDuration.Measure();
            var startedAt = DateTime.UtcNow;

            message.Activity?.AddEvent(new ActivityEvent("PublishStart"));
            _channels[message.Channel].Publish(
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
                _logger.LogError("[" + _realtimeClient.Connection.Id + "][" + message.Channel + "][" + message.MessageId + "] " + info.Message);
            }

            // only measure roundrobin throughput
            this._series.AddOrUpdate(Helper.GetCurrentPointInTime(), 1, (key, value) => value + 1);
            duration.Dispose();
            message.Activity?.AddEvent(new ActivityEvent("PublishFinish"));
            message.Activity?.Dispose();

            // TryWrite drops the notice if a bounded notification channel is full.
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
            if (!_disposedValue)
            {
                if (disposing)
                {
                    _logger.LogInformation("Closing ably realtime client connection " + _realtimeClient.Connection?.Id);
                    // Cancellation comes first so StartAsync stops reading before the client is
                    // closed. Disposing the source afterwards makes any later Stop call throw.
                    this._cts.Cancel();
                    _realtimeClient.Close();
                    this._cts.Dispose();
                }

                _disposedValue = true;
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
