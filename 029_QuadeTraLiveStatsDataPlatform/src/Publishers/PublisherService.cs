/*
 * Queues StandardizedMessages from any number of writers into an unbounded single-reader channel
 * and drains them on a background task that publishes through an IDataPlatformPublisher under a
 * retry policy. The state service's start event creates a cancellation source, a publisher, the
 * drain task and a connection-status polling task; its stop event cancels them and disposes the
 * publisher once draining ends. Two per-fixture dictionaries hold the last queued and last
 * published sequence numbers, used to skip already-published messages and reported in progress
 * events. Exceptions from event handlers are logged, not rethrown.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Models.Arguments;
using QuadeTra.LiveStats.DataPlatform.Utils;
using Microsoft.Extensions.Logging;
using Polly;
using Polly.Retry;

namespace QuadeTra.LiveStats.DataPlatform.Publishers
{
    public sealed class PublisherService : IDataPlatformPublisherService, IAsyncDisposable
    {
        private readonly ILogger<PublisherService> _logger;
        private readonly IDataPlatformPublisherFactory _publisherFactory;
        private readonly IDataPlatformPublisherStateService _publisherStateService;

        /// <summary>
        /// Unbounded, so TryWrite fails only after DisposeAsync completes the writer; messages for
        /// every fixture share this one channel.
        /// </summary>
        private readonly Channel<StandardizedMessage> _channel;
        /// <summary>
        /// Null before the first start; InProgress and both background tasks depend on it, and each
        /// accepted start replaces it.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private IDataPlatformPublisher _publisher;
        private Task _publishTask;
        private Task _statusTask;

        public event EventHandler<ConnectionStatusEventArgs> PublisherStatusChanged;

        public event EventHandler<PublisherProgressEventArgs> PublisherProgressChanged;

        /// <summary>
        /// A null source, meaning never started, counts as not in progress, as does a cancelled
        /// one.
        /// </summary>
        public bool InProgress => _cancellationTokenSource is { IsCancellationRequested: false };

        public PublisherService(
            ILogger<PublisherService> logger,
            IDataPlatformPublisherFactory publisherFactory,
            IDataPlatformPublisherStateService publisherStateService)
        {
            _logger = logger;
            _publisherFactory = publisherFactory;
            _publisherStateService = publisherStateService;
            _channel = Channel.CreateUnbounded<StandardizedMessage>(new UnboundedChannelOptions
            {
                SingleWriter = false,
                SingleReader = true
            });
            _publisherStateService.DataPlatformPublisherStarted += OnDataPlatformPublisherStarted;
            _publisherStateService.DataPlatformPublisherStopped += OnDataPlatformPublisherStopped;
        }

        /// <summary>
        /// Sequence number of the most recently queued message per fixture; it is overwritten, not
        /// maximized, so an out-of-order write lowers it.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> _lastWrittenMessageSequenceNo = new();

        /// <summary>
        /// Watermark per fixture: the drain loop drops queued messages numbered at or below it.
        /// </summary>
        private readonly ConcurrentDictionary<string, int> _lastPublishedMessageSequenceNo = new();

        /// <summary>
        /// Enqueues without waiting; a progress event is raised only once a publisher exists.
        /// </summary>
        public void Publish(StandardizedMessage message)
        {
            if (_channel.Writer.TryWrite(message))
            {
                UpdateLastWrittenMessageSequenceNo(message.FixtureId, message.SequenceNo);
                if (_publisher is not null)
                {
                    RaisePublisherProgressChanged(message.FixtureId);
                }
            }
            else
            {
                _logger.LogError("[{fixtureId}] Error while writing message for publishing.", message.FixtureId);
            }
        }

        private void OnDataPlatformPublisherStarted(object sender, PublisherStartEventArgs e)
        {
            // A start while running is ignored even for another fixture, so only one fixture is
            // drained at a time.
            if (InProgress)
            {
                return;
            }

            // Seeds the watermark so a restart skips delivered messages: with 41 given, numbers up
            // to 41 are dropped and 42 is published; null becomes 0.
            UpdateLastPublishedMessageSequenceNo(e.FixtureId, e.LastPublishedMessageSequenceNo ?? 0);
            _cancellationTokenSource?.Dispose();
            _cancellationTokenSource = new CancellationTokenSource();
            _publisher = _publisherFactory.Create();
            // Passing the token to Task.Run means a source cancelled before the task starts keeps
            // the body from running.
            _publishTask = Task.Run(async () =>
                    await PublishMessagesAsync(e.FixtureId, _channel.Reader, _cancellationTokenSource.Token),
                _cancellationTokenSource.Token);
            // Connection.RefreshStatusAsync drives polling with IsConnected as its probe, so each
            // probe also raises a status event.
            _statusTask = Task.Run(async () => await Connection.RefreshStatusAsync(async () => await IsConnected(e.FixtureId),
                _cancellationTokenSource.Token), _cancellationTokenSource.Token);
        }

        private void OnDataPlatformPublisherStopped(object sender, FixtureEventArgs e)
        {
            Stop(e.FixtureId);
        }

        private async Task PublishMessagesAsync(string fixtureId, ChannelReader<StandardizedMessage> reader,
            CancellationToken cancellationToken)
        {
            var publishPolicy = Connection.CreateRetryPolicy(_logger);
            // Reports the backlog already queued for this fixture before publishing begins.
            if (GetLastWrittenMessageSequenceNo(fixtureId) != 0)
            {
                RaisePublisherProgressChanged(fixtureId);
            }

            if (_publisher is not null)
            {
                // Runs before the try, so a failure here faults the task without the cancelled or
                // stopped log lines.
                await _publisher.InitializeAsync(fixtureId, cancellationToken);
            }

            try
            {
                while (true)
                {
                    // Peek first and remove only after a message is skipped or published, so a
                    // message whose publish still fails after retries stays in the channel when
                    // the exception ends the task.
                    while (reader.TryPeek(out var message))
                    {
                        cancellationToken.ThrowIfCancellationRequested();
                        // Messages for other fixtures are dropped for good, since the one reader
                        // serves the whole shared channel.
                        if (message.FixtureId != fixtureId)
                        {
                            reader.TryRead(out _);
                            continue;
                        }

                        // Duplicate or stale: with 41 published, a message numbered 40 or 41 is
                        // discarded.
                        if (GetLastPublishedMessageSequenceNo(fixtureId) >= message.SequenceNo)
                        {
                            reader.TryRead(out _);
                            continue;
                        }

                        _logger.LogInformation("[{fixtureId}] Publishing data platform {sequenceNo} message.",
                            message.FixtureId, message.SequenceNo);
                        // With no publisher the call completes at once and the message is still
                        // counted as published below.
                        await publishPolicy.ExecuteAsync(_ => _publisher?.PublishAsync(message, cancellationToken) ?? Task.CompletedTask, cancellationToken);

                        reader.TryRead(out _);
                        UpdateLastPublishedMessageSequenceNo(fixtureId, message.SequenceNo);
                        RaisePublisherProgressChanged(message.FixtureId);
                    }

                    // Returns false only after the writer is completed, ending the task normally;
                    // cancellation throws instead and is caught below.
                    if (!await reader.WaitToReadAsync(cancellationToken))
                    {
                        return;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                _logger.LogInformation("[{fixtureId}] Data platform publisher was cancelled.", fixtureId);
            }
            finally
            {
                _logger.LogInformation("[{fixtureId}] Data platform publisher was stopped.", fixtureId);
            }
        }

        /// <summary>
        /// Probe for the status loop; no publisher counts as disconnected and is reported as such.
        /// </summary>
        private async Task<bool> IsConnected(string fixtureId)
        {
            if (_publisher is null)
            {
                RaisePublisherStatusChanged(fixtureId, false);
                return false;
            }

            var isConnected = await _publisher.IsConnectedAsync();
            RaisePublisherStatusChanged(fixtureId, isConnected);
            return isConnected;
        }

        /// <summary>
        /// Cancels without waiting. The publisher captured now is disposed after the drain task
        /// ends, and the field is cleared only if no later start has replaced it, which can happen
        /// because InProgress turns false at once.
        /// </summary>
        private void Stop(string fixtureId)
        {
            _cancellationTokenSource?.Cancel();
            var publisher = _publisher;
            // ContinueWith with default options runs whether the drain task ended normally,
            // cancelled or faulted.
            _ = _publishTask?.ContinueWith(async _ =>
            {
                if (publisher is not null)
                {
                    await publisher.DisposeAsync();
                    Interlocked.CompareExchange(ref _publisher, null, publisher);
                }
            }).Unwrap();

            // Written numbers are kept and the published one reset, so later progress events for
            // this fixture show nothing published.
            UpdateLastPublishedMessageSequenceNo(fixtureId, 0);
            // Reports disconnected at once, before the publisher has closed.
            RaisePublisherStatusChanged(fixtureId, false);
        }

        /// <summary>
        /// Order matters: cancel, complete the writer, wait for the drain task so the publisher is
        /// not disposed mid-send, dispose the publisher, then wait for the status task.
        /// </summary>
        public async ValueTask DisposeAsync()
        {
            if (InProgress)
            {
                await _cancellationTokenSource.CancelAsync();
            }

            // TryComplete succeeds only on the first call, so a repeated DisposeAsync does not
            // await the drain task again; only cancellation is swallowed, so a drain task faulted
            // otherwise makes this method throw.
            if (_channel.Writer.TryComplete() && _publishTask is not null)
            {
                try
                {
                    await _publishTask;
                }
                catch (OperationCanceledException)
                {
                }
            }


            if (_publisher is not null)
            {
                await _publisher.DisposeAsync();
                _publisher = null;
            }

            // Dispose here expects completed tasks, so the status task is awaited first.
            if (_statusTask is not null)
            {
                try
                {
                    await _statusTask;
                }
                catch (OperationCanceledException)
                {
                }
            }

            _publishTask?.Dispose();
            _statusTask?.Dispose();
            _cancellationTokenSource?.Dispose();
            _publishTask = null;
            _statusTask = null;
            _cancellationTokenSource = null;

            // Unsubscribing stops later start events from creating tasks on a disposed service.
            _publisherStateService.DataPlatformPublisherStarted -= OnDataPlatformPublisherStarted;
            _publisherStateService.DataPlatformPublisherStopped -= OnDataPlatformPublisherStopped;
            _lastWrittenMessageSequenceNo.Clear();
            _lastPublishedMessageSequenceNo.Clear();
        }

        /// <summary>
        /// Handler exceptions are logged here so the status loop and Stop keep going.
        /// </summary>
        private void RaisePublisherStatusChanged(string fixtureId, bool isConnected)
        {
            try
            {
                PublisherStatusChanged?.Invoke(this,
                    new ConnectionStatusEventArgs
                        { FixtureId = fixtureId, Status = isConnected ? ConnectionStatus.Connected : ConnectionStatus.Disconnected });
            }
            catch (Exception e)
            {
                _logger.LogError(e, "[{fixtureId}] Error handling {eventName}", fixtureId, nameof(PublisherStatusChanged));
            }
        }

        private void RaisePublisherProgressChanged(string fixtureId)
        {
            try
            {
                // Both numbers read 0 for a fixture with no entry.
                var e = new PublisherProgressEventArgs
                {
                    FixtureId = fixtureId,
                    LastRegisteredMessageSequenceNo = GetLastWrittenMessageSequenceNo(fixtureId),
                    LastPublishedMessageSequenceNo = GetLastPublishedMessageSequenceNo(fixtureId)
                };
                PublisherProgressChanged?.Invoke(this, e);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "[{fixtureId}] Error when handling {eventName}", fixtureId, nameof(PublisherProgressChanged));
            }
        }

        private int GetLastWrittenMessageSequenceNo(string fixtureId)
        {
            _lastWrittenMessageSequenceNo.TryGetValue(fixtureId, out var sequenceNo);
            return sequenceNo;
        }

        private int GetLastPublishedMessageSequenceNo(string fixtureId)
        {
            _lastPublishedMessageSequenceNo.TryGetValue(fixtureId, out var sequenceNo);
            return sequenceNo;
        }

        private void UpdateLastWrittenMessageSequenceNo(string fixtureId, int value)
        {
            _lastWrittenMessageSequenceNo[fixtureId] = value;
        }

        private void UpdateLastPublishedMessageSequenceNo(string fixtureId, int value)
        {
            _lastPublishedMessageSequenceNo[fixtureId] = value;
        }
    }
}
