/*
 * Runs at most one pulsing heartbeat per service instance, driven by the state service's start and
 * stop events. A start creates a heartbeat from the factory and launches two background tasks that
 * share one cancellation source. One task pulses under a retry policy; the other runs
 * Connection.RefreshStatusAsync with a check that raises HeartbeatStatusChanged. A stop cancels
 * both tasks, disposes the heartbeat once pulsing ends and reports Disconnected.
 * CheckConnectionIsAlive probes the connection on demand, and DisposeAsync cancels, awaits and
 * releases everything, then unsubscribes.
 */
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Models.Arguments;
using QuadeTra.LiveStats.DataPlatform.Settings;
using QuadeTra.LiveStats.DataPlatform.Utils;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using BridgeConnection = QuadeTra.LiveStats.DataPlatform.Models.ConnectionStatus;
using BridgeConnectionStatusEventArgs = QuadeTra.LiveStats.DataPlatform.Models.Arguments.ConnectionStatusEventArgs;

namespace QuadeTra.LiveStats.DataPlatform.Heartbeats;

public interface IDataPlatformHeartbeatService
{
    bool InProgress { get; }

    event EventHandler<BridgeConnectionStatusEventArgs>? HeartbeatStatusChanged;

    Task<bool> CheckConnectionIsAlive(string fixtureId, CancellationToken cancellationToken);
}

public sealed class HeartbeatService : IDataPlatformHeartbeatService, IDataPlatformConnectivityService, IAsyncDisposable
{
    private readonly ILogger<HeartbeatService> _logger;
    private readonly IOptions<HeartbeatSettings> _options;
    private readonly IDataPlatformHeartbeatFactory _heartbeatFactory;
    private readonly IDataPlatformHeartbeatStateService _heartbeatStateService;

    private CancellationTokenSource? _cancellationTokenSource;

    private IDataPlatformHeartbeat? _heartbeat;
    private Task? _pulseTask;
    private Task? _statusTask;

    public event EventHandler<BridgeConnectionStatusEventArgs>? HeartbeatStatusChanged;

    /// <summary>
    /// True only between a start and the next cancellation. It is false before the first start,
    /// after Stop cancels, and after DisposeAsync nulls the source.
    /// </summary>
    public bool InProgress => _cancellationTokenSource is { IsCancellationRequested: false };

    public HeartbeatService(
        ILogger<HeartbeatService> logger,
        IOptions<HeartbeatSettings> options,
        IDataPlatformHeartbeatFactory heartbeatFactory,
        IDataPlatformHeartbeatStateService heartbeatStateService
    )
    {
        _logger = logger;
        _options = options;
        _heartbeatFactory = heartbeatFactory;
        _heartbeatStateService = heartbeatStateService;

        _heartbeatStateService.DataPlatformHeartbeatStarted += OnDataPlatformHeartbeatStarted;
        _heartbeatStateService.DataPlatformHeartbeatStopped += OnDataPlatformHeartbeatStopped;
    }

    /// <summary>
    /// Polls IsConnectedAsync every 100 ms until it reports true, within a 5-second timeout linked
    /// to the caller's token. With no running heartbeat, it creates and initializes a temporary one
    /// for the fixture. A timeout, cancellation or any other error is logged and yields false. For
    /// example, a connection seen on the third poll returns true after about 200 ms.
    /// </summary>
    public async Task<bool> CheckConnectionIsAlive(string fixtureId, CancellationToken cancellationToken)
    {
        var isConnected = false;
        // Copied to a local so the same instance is used throughout, even if Stop clears the field
        // meanwhile.
        var heartbeat = _heartbeat;
        var existed = heartbeat is not null;

        using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);

        cts.CancelAfter(TimeSpan.FromSeconds(5));

        try
        {
            if (!existed)
            {
                heartbeat = _heartbeatFactory.Create();

                await heartbeat.InitializeAsync(fixtureId, cts.Token);
            }

            while (true)
            {
                cts.Token.ThrowIfCancellationRequested();

                isConnected = await heartbeat.IsConnectedAsync();

                if (isConnected)
                {
                    break;
                }

                await Task.Delay(TimeSpan.FromMilliseconds(100), cts.Token);
            }
        }
        catch (Exception e)
        {
            _logger.LogError(
                e,
                "[{fixtureId}] Failed to check data platform heartbeat connection.",
                fixtureId
            );
        }
        finally
        {
            // Only the temporary heartbeat is disposed; a running one is left to the pulse task
            // and Stop.
            if (!existed)
            {
                await heartbeat.DisposeAsync();
            }
        }

        return isConnected;
    }

    /// <summary>
    /// Returns early while a heartbeat is in progress, for any fixture, so repeated start events
    /// never launch a second pair of tasks.
    /// </summary>
    private void OnDataPlatformHeartbeatStarted(object? sender, FixtureEventArgs e)
    {
        if (InProgress)
        {
            return;
        }

        _cancellationTokenSource?.Dispose();
        _cancellationTokenSource = new CancellationTokenSource();

        _heartbeat = _heartbeatFactory.Create();

        var policy = Connection.CreateRetryPolicy(_logger);

        // The options supply source, sport, expiry and period; SportId is stored in its string
        // form.
        var context = new HeartbeatContext {
            FixtureId = e.FixtureId,
            SourceId = _options.Value.SourceId,
            SportId = _options.Value.SportId.ToString(),
            Expiration = _options.Value.Expiration,
            Period = _options.Value.Period
        };

        // Task.Run gets no token here, so the pulse task always starts and relies on the policy
        // and StartPulsingAsync to observe cancellation.
        _pulseTask = Task.Run(
            async () => {
                await policy.ExecuteAsync(
                    async _ => {
                        await _heartbeat.StartPulsingAsync(context, _cancellationTokenSource.Token);
                    },
                    _cancellationTokenSource.Token
                );
            }
        );

        _statusTask = Task.Run(
            async () => {
                await Connection.RefreshStatusAsync(
                    async () => {
                        return await IsConnected(e.FixtureId);
                    },
                    _cancellationTokenSource.Token
                );
            },
            _cancellationTokenSource.Token
        );
    }

    private void OnDataPlatformHeartbeatStopped(object? sender, FixtureEventArgs e)
    {
        Stop(e.FixtureId);
    }

    /// <summary>
    /// Reports false when no heartbeat exists, otherwise the heartbeat's own connection state.
    /// Either way, the result is also raised as a status event.
    /// </summary>
    private async Task<bool> IsConnected(string fixtureId)
    {
        if (_heartbeat is null)
        {
            RaiseHeartbeatStatusChanged(fixtureId, false);

            return false;
        }

        var isConnected = await _heartbeat.IsConnectedAsync();

        RaiseHeartbeatStatusChanged(fixtureId, isConnected);

        return isConnected;
    }

    /// <summary>
    /// Cancels first, then waits until the pulse task finishes before disposing the heartbeat. The
    /// CompareExchange clears the field only if it still holds this instance, so a heartbeat from a
    /// later start stays untouched. Disconnected is raised at once, before disposal happens.
    /// </summary>
    private void Stop(string fixtureId)
    {
        _cancellationTokenSource?.Cancel();

        var heartbeat = _heartbeat;

        _pulseTask?.ContinueWith(
            async _ => {
                if (heartbeat is not null)
                {
                    await heartbeat.DisposeAsync();

                    Interlocked.CompareExchange(ref _heartbeat, null, heartbeat);
                }
            }
        );

        RaiseHeartbeatStatusChanged(fixtureId, false);
    }

    /// <summary>
    /// Handler exceptions are caught and logged, so a failing subscriber does not break the status
    /// loop or Stop.
    /// </summary>
    private void RaiseHeartbeatStatusChanged(string fixtureId, bool isConnected)
    {
        try
        {
            HeartbeatStatusChanged?.Invoke(
                this,
                new BridgeConnectionStatusEventArgs {
                    FixtureId = fixtureId,
                    Status = isConnected ? BridgeConnection.Connected : BridgeConnection.Disconnected
                }
            );
        }
        catch (Exception e)
        {
            _logger.LogError(
                e,
                "[{fixtureId}] Error handling {eventName}",
                fixtureId,
                nameof(HeartbeatStatusChanged)
            );
        }
    }

    /// <summary>
    /// Awaits both tasks, treating OperationCanceledException as normal, before disposing the
    /// heartbeat. Fields are nulled afterwards, which leaves InProgress false.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (InProgress)
        {
            await _cancellationTokenSource.CancelAsync();
        }

        if (_pulseTask is not null)
        {
            try
            {
                await _pulseTask;
            }
            catch (OperationCanceledException)
            {
                // Expected after cancellation.
            }
        }

        if (_statusTask is not null)
        {
            try
            {
                await _statusTask;
            }
            catch (OperationCanceledException)
            {
                // Expected after cancellation.
            }
        }

        if (_heartbeat is not null)
        {
            await _heartbeat.DisposeAsync();

            _heartbeat = null;
        }

        _statusTask?.Dispose();
        _pulseTask?.Dispose();
        _cancellationTokenSource?.Dispose();

        _statusTask = null;
        _pulseTask = null;
        _cancellationTokenSource = null;

        _heartbeatStateService.DataPlatformHeartbeatStarted -= OnDataPlatformHeartbeatStarted;
        _heartbeatStateService.DataPlatformHeartbeatStopped -= OnDataPlatformHeartbeatStopped;
    }
}
