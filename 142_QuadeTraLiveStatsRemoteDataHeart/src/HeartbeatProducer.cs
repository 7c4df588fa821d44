/*
 * Runs two background loops per fixture. A subclass loop sends heartbeats and records each
 * confirmed one through UpdateLastAcknowledgedHeartbeat. A state loop wakes every Expiration
 * interval, compares that heartbeat's ExpiresAt with the clock, and raises HeartbeatStateRefreshed
 * with Alive or Lost. The loops share only the last acknowledged heartbeat, guarded by a lock.
 * StartHeartbeatAsync launches both, StopHeartbeatAsync cancels their shared token and waits up to
 * StopTimeout, and Dispose stops them before releasing the token source.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.RemoteData.Contracts;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Models;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat;

public abstract class HeartbeatProducer : IHeartbeatProducer, IHeartbeatStateRefresher, IDisposable
{
    /// <summary>
    /// A single token source serves both loops and is never replaced, so a start after a stop hands
    /// both loops an already-cancelled token.
    /// </summary>
    private readonly CancellationTokenSource _cancellationTokenSource;
    private readonly IHeartbeatConfig _config;
    private readonly string _fixtureId;
    private readonly ILogger<HeartbeatProducer> _logger;
    private readonly object _sync = new();
    protected readonly System.TimeProvider TimeProvider;
    /// <summary>
    /// Stays null until the first confirmed heartbeat, and the state loop reports null as Lost.
    /// </summary>
    private HeartbeatDto _lastAcknowledgedHeartbeat;
    private Task _heartbeatTask;
    private Task _stateTask;

    protected HeartbeatProducer(string fixtureId,
        ILogger<HeartbeatProducer> logger,
        IHeartbeatConfig config,
        System.TimeProvider timeProvider)
    {
        _logger = logger;
        _config = config;
        TimeProvider = timeProvider;
        _fixtureId = fixtureId;
        _cancellationTokenSource = new CancellationTokenSource();
    }

    public event EventHandler<HeartbeatStateEventArgs> HeartbeatStateRefreshed;

    protected abstract Task ProduceHeartbeatAsync(CancellationToken cancellationToken);

    public virtual Task StartHeartbeatAsync()
    {
        try
        {
            _logger.LogInformation("Starting heartbeat for fixture {0}", _fixtureId);

            // Both loops run fire-and-forget, so this method returns at once; failures inside the
            // loops surface only in the stored tasks, and the catch below sees only failures that
            // occur while starting them.
            _heartbeatTask = Task.Run(async () => { await ProduceHeartbeatAsync(_cancellationTokenSource.Token); });
            _stateTask =
                Task.Run(async () => { await RefreshHeartbeatStateAsync(_cancellationTokenSource.Token); });
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to start heartbeat for fixture {0}", _fixtureId);
            throw;
        }

        return Task.CompletedTask;
    }

    protected virtual async Task RefreshHeartbeatStateAsync(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            // The delay comes before the check, so the first event arrives one Expiration after
            // start (e.g. 10 s). A cancellation during the delay throws outside the try and ends
            // the loop.
            await Task.Delay(_config.Expiration, cancellationToken);

            try
            {
                // Does not check for connection state because producing heartbeat in remote data
                // does not check for connection state so the heartbeat will be produced even if connection
                // is not connected. The heartbeat state is refreshed based on the last acknowledged heartbeat.

                var now = TimeProvider.GetUtcNow();
                var lastAcknowledgedHeartbeat = GetLastAcknowledgedHeartbeat();
                // Check if the heartbeat could be not alive as not connected. We need to raise the lost heartbeat state.
                if (lastAcknowledgedHeartbeat is null || lastAcknowledgedHeartbeat.ExpiresAt <= now)
                {
                    RaiseHeartbeatStateRefreshed(HeartbeatState.Lost);
                    continue;
                }

                RaiseHeartbeatStateRefreshed(HeartbeatState.Alive);
            }
            catch (Exception e)
            {
                _logger.LogError(e, e.Message);
            }
        }
    }

    public virtual Task StopHeartbeatAsync()
    {
        try
        {
            // Later calls return here, so stopping twice neither cancels nor logs again.
            if (_cancellationTokenSource.IsCancellationRequested)
            {
                return Task.CompletedTask;
            }

            _cancellationTokenSource.Cancel();
            
            // If start never ran, the tasks are null and there is nothing to wait for.
            if (_heartbeatTask is not null && _stateTask is not null)
            {
                // The loops normally end as cancelled, so WaitAll throws an AggregateException,
                // which the catch below swallows. On timeout it returns false without throwing,
                // and the loops are left running.
                Task.WaitAll([_heartbeatTask, _stateTask], _config.StopTimeout);
            }
        }
        catch(AggregateException)
        {
            // Ignore to avoid deadlock in tests.
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to stop heartbeat for fixture {0}", _fixtureId);
            throw;
        }

        _logger.LogInformation("Heartbeat stopped for fixture {0}", _fixtureId);
        return Task.CompletedTask;
    }

    private void RaiseHeartbeatStateRefreshed(HeartbeatState heartbeatState)
    {
        try
        {
            // With several subscribers, a throwing handler stops the later ones from being called;
            // the exception is logged so the state loop keeps going.
            HeartbeatStateRefreshed?.Invoke(this, new HeartbeatStateEventArgs(_fixtureId, heartbeatState));
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
        }
    }

    private HeartbeatDto GetLastAcknowledgedHeartbeat()
    {
        lock (_sync)
        {
            return _lastAcknowledgedHeartbeat;
        }
    }

    /// <summary>
    /// Subclasses call this only for heartbeats the transport confirmed, which keeps Alive tied to
    /// real delivery.
    /// </summary>
    protected void UpdateLastAcknowledgedHeartbeat(HeartbeatDto heartbeat)
    {
        lock (_sync)
        {
            _lastAcknowledgedHeartbeat = heartbeat;
        }
    }

#region IDisposable

    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // StopHeartbeatAsync already blocks for up to StopTimeout before returning a completed
            // task, so disposal can block that long.
            StopHeartbeatAsync().Wait(_config.StopTimeout);
            // Task.Dispose throws on unfinished tasks, hence the IsCompleted checks.
            if (_stateTask is { IsCompleted: true }) _stateTask.Dispose();
            if (_heartbeatTask is { IsCompleted: true }) _heartbeatTask.Dispose();
            _cancellationTokenSource.Dispose();
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

#endregion
}
