/*
 * Runs one data platform subscriber at a time, started and stopped by events from the state
 * service that the constructor hooks. A start creates a subscriber through the factory and runs
 * two background tasks on one cancellation token: the subscription under the policy from
 * Connection.CreateRetryPolicy, and Connection.RefreshStatusAsync, which calls IsConnected to
 * report connection status. Subscriber progress is forwarded as SubscriberProgressChanged. Stop
 * cancels the token and disposes the subscriber once the subscription task ends. DisposeAsync
 * cancels, waits for both tasks, disposes everything and unhooks the events.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Models.Arguments;
using QuadeTra.LiveStats.DataPlatform.Utils;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.DataPlatform.Subscribers;

public sealed class SubscriberService : IDataPlatformSubscriberService, IAsyncDisposable
{
    private readonly ILogger<SubscriberService> _logger;
    private readonly IDataPlatformSubscriberFactory _subscriberFactory;
    private readonly IDataPlatformSubscriberStateService _subscriberStateService;

    private CancellationTokenSource? _cancellationTokenSource;
    private IDataPlatformSubscriber? _subscriber;
    private Task? _subscribeTask;
    private Task? _statusTask;

    public event EventHandler<ConnectionStatusEventArgs>? SubscriberStatusChanged;
    public event EventHandler<SubscriberProgressEventArgs>? SubscriberProgressChanged;

    /// <summary>
    /// Becomes false as soon as the token is cancelled, so after Stop a new start event can begin
    /// another run.
    /// </summary>
    public bool InProgress => _cancellationTokenSource is not null && !_cancellationTokenSource.IsCancellationRequested;

    public SubscriberService(
        ILogger<SubscriberService> logger,
        IDataPlatformSubscriberFactory subscriberFactory,
        IDataPlatformSubscriberStateService subscriberStateService)
    {
        _logger = logger;
        _subscriberFactory = subscriberFactory;
        _subscriberStateService = subscriberStateService;

        _subscriberStateService.DataPlatformSubscriberStarted += OnDataPlatformSubscriberStarted;
        _subscriberStateService.DataPlatformSubscriberStopped += OnDataPlatformSubscriberStopped;
    }

    private void OnDataPlatformSubscriberStarted(object? sender, SubscriberStartEventArgs e)
    {
        // Start events that arrive during an active run are dropped, even for a different fixture.
        if (InProgress)
        {
            return;
        }

        // The previous source has already been cancelled by Stop, so it can be disposed before it
        // is replaced.
        _cancellationTokenSource?.Dispose();
        _cancellationTokenSource = new CancellationTokenSource();
        _subscriber = _subscriberFactory.Create();

        var subscribePolicy = Connection.CreateRetryPolicy(_logger);
        var subscriberContext = new SubscriberContext
        {
            FixtureId = e.FixtureId,
            StartTimeUtc = e.StartTimeUtc,
            LastSubscribedMessageId = e.LastSubscribedMessageId,
            LastUpdatedTimeUtc = e.LastUpdatedTimeUtc
        };

        _subscriber.ProgressChanged += OnProgressChanged;

        // Passing the same token to the policy and to SubscribeAsync lets a single cancellation
        // end both the retries and the subscription in progress.
        _subscribeTask = Task.Run(() => subscribePolicy!.ExecuteAsync(async _ =>
        {
            await _subscriber!.SubscribeAsync(subscriberContext, _cancellationTokenSource!.Token);
        }, _cancellationTokenSource!.Token));

        _statusTask = Task.Run(async () => await Connection.RefreshStatusAsync(() => IsConnected(e.FixtureId), _cancellationTokenSource.Token), _cancellationTokenSource.Token);
    }

    private void OnDataPlatformSubscriberStopped(object? sender, FixtureEventArgs e)
    {
        Stop(e.FixtureId);
    }

    private async Task<bool> IsConnected(string fixtureId)
    {
        // After Stop's continuation clears the field, the subscriber is null, and the check
        // reports disconnected.
        if (_subscriber is null)
        {
            RaiseSubscriberStatusChanged(fixtureId, false);
            return false;
        }

        var isConnected = await _subscriber!.IsConnectedAsync();
        RaiseSubscriberStatusChanged(fixtureId, isConnected);

        return isConnected;
    }

    private void Stop(string fixtureId)
    {
        if (_subscriber is not null)
        {
            // Unhooking comes first so that no progress events are forwarded after a stop.
            _subscriber.ProgressChanged -= OnProgressChanged;
        }

        _cancellationTokenSource?.Cancel();
        // The local copy lets the continuation dispose this run's subscriber even if a new start
        // replaces the field. CompareExchange then clears the field only if it still holds that
        // same instance.
        var subscriber = _subscriber;
        // Disposal waits for the subscription task to finish, whatever its outcome, so the
        // subscriber is not disposed while SubscribeAsync is still running.
        _subscribeTask?.ContinueWith(async _ =>
        {
            if (subscriber is not null)
            {
                await subscriber.DisposeAsync();
                Interlocked.CompareExchange(ref _subscriber, null, subscriber);
            }
        });

        // Disconnected is reported at once, before the deferred disposal completes.
        RaiseSubscriberStatusChanged(fixtureId, false);
    }

    public async ValueTask DisposeAsync()
    {
        if (InProgress)
        {
            await _cancellationTokenSource!.CancelAsync();
        }

        if (_subscribeTask is not null)
        {
            // SuppressThrowing keeps cancellation or failure inside either task from skipping the
            // cleanup below.
            await _subscribeTask.ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
        }

        if (_statusTask is not null)
        {
            await _statusTask.ConfigureAwait(ConfigureAwaitOptions.SuppressThrowing);
        }

        if (_subscriber is not null)
        {
            await _subscriber.DisposeAsync();
            _subscriber = null;
        }

        _statusTask?.Dispose();
        _subscribeTask?.Dispose();
        _cancellationTokenSource?.Dispose();

        _statusTask = null;
        _subscribeTask = null;
        _cancellationTokenSource = null;

        // Unhooking means the state service no longer calls back into a disposed instance.
        _subscriberStateService.DataPlatformSubscriberStarted -= OnDataPlatformSubscriberStarted;
        _subscriberStateService.DataPlatformSubscriberStopped -= OnDataPlatformSubscriberStopped;
    }

    private void RaiseSubscriberStatusChanged(string fixtureId, bool isConnected)
    {
        // A handler exception is logged rather than rethrown, so it cannot break Stop or the
        // status refresh loop that call this.
        try
        {
            SubscriberStatusChanged?.Invoke(this, new ConnectionStatusEventArgs
            {
                FixtureId = fixtureId,
                Status = isConnected ? ConnectionStatus.Connected : ConnectionStatus.Disconnected
            });
        }
        catch (Exception e)
        {
            _logger.LogError(e, "[{fixtureId}] Error handling {eventName}", fixtureId, nameof(SubscriberStatusChanged));
        }
    }

    private void OnProgressChanged(object? sender, SubscriberProgressEventArgs e)
    {
        try
        {
            SubscriberProgressChanged?.Invoke(this, e);
        }
        catch (Exception ex)
        {
            // The log names OnProgressChanged rather than the SubscriberProgressChanged event
            // whose handler threw.
            _logger.LogError(ex, "[{fixtureId}] Error when handling {eventName}.", e.FixtureId, nameof(OnProgressChanged));
        }
    }
}
