using System;
using System.Collections.Concurrent;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Models;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Services;

public class HeartbeatService : IHeartbeatService, IHeartbeatConnectivityService, IDisposable
{
    /// <summary>
    /// Keyed by fixture id and filled only by publish-started events; producers built for a
    /// connection check are never stored here.
    /// </summary>
    private readonly ConcurrentDictionary<string, IHeartbeatProducer> _heartbeatProducers;
    private readonly IHeartbeatProducerFactory _heartbeatProducerFactory;
    private readonly ILogger<HeartbeatService> _logger;

    public HeartbeatService(IHeartbeatProducerFactory heartbeatProducerFactory, IHeartbeatPublishStateService heartbeatPublishStateService, ILogger<HeartbeatService> logger)
    {
        _logger = logger;
        _heartbeatProducerFactory = heartbeatProducerFactory;
        _heartbeatProducers = new ConcurrentDictionary<string, IHeartbeatProducer>();
        heartbeatPublishStateService.HeartbeatPublishStarted += OnPublishHeartbeatPublishStarted;
        heartbeatPublishStateService.HeartbeatPublishStopped += OnPublishHeartbeatPublishStopped;
    }

    public event EventHandler<HeartbeatStateEventArgs> HeartbeatStateRefreshed;

    /// <summary>
    /// Returns true only if a state event reports Alive before the token is cancelled; Lost events
    /// alone never end the wait.
    /// </summary>
    public async Task<bool> CheckConnectionIsAlive(string fixtureId, int? sportId, CancellationToken cancellationToken)
    {
        const int checkIntervalMs = 100;

        // The state starts as Lost, so a cancellation before any Alive event yields false.
        var state = HeartbeatState.Lost;
        var heartbeatProducerExists = _heartbeatProducers.TryGetValue(fixtureId, out var heartbeatProducer);
        
        if (!heartbeatProducerExists)
        {
            heartbeatProducer = _heartbeatProducerFactory.Create(fixtureId, sportId);
        }
        
        // The lambda captures state and updates it from the producer's state loop; the loop below
        // polls it.
        heartbeatProducer.HeartbeatStateRefreshed += (_, args) => { state = args.HeartbeatState; };

        try
        {
            // Only a temporary producer is started and stopped here; one that is already running
            // is left untouched.
            if (!heartbeatProducerExists)
            {
                await heartbeatProducer.StartHeartbeatAsync();
            }

            // A fresh producer raises its first event one Expiration after start, so with
            // Expiration = 5 s and a token cancelled after 3 s, the check returns false.
            while (true)
            {
                cancellationToken.ThrowIfCancellationRequested();

                if (state == HeartbeatState.Alive)
                {
                    break;
                }

                await Task.Delay(TimeSpan.FromMilliseconds(checkIntervalMs), cancellationToken);
            }

            if (!heartbeatProducerExists)
            {
                await heartbeatProducer.StopHeartbeatAsync();
            }
        }
        catch (Exception e)
        {
            // Cancellation from the polling loop lands here and is logged; the result is still
            // taken from the last state seen.
            _logger.LogError(e, "Failed to check heartbeat connection.");
        }
        finally
        {
            if (!heartbeatProducerExists)
            {
                heartbeatProducer.Dispose();
            }
        }

        return state == HeartbeatState.Alive;
    }

    public bool TryGetHeartbeatStateRefresher(string fixtureId, [NotNullWhen(true)] out IHeartbeatStateRefresher heartbeatStateRefresher)
    {
        if (_heartbeatProducers.TryGetValue(fixtureId, out var heartbeatProducer))
        {
            heartbeatStateRefresher = heartbeatProducer;
            return true;
        }

        heartbeatStateRefresher = null;
        return false;
    }

    /// <summary>
    /// Exceptions from an async void handler cannot reach the event raiser, so everything is caught
    /// and logged inside.
    /// </summary>
    private async void OnPublishHeartbeatPublishStarted(object sender, HeartbeatPublishStateEventArgs args)
    {
        try
        {
            if (_heartbeatProducers.TryGetValue(args.FixtureId, out _))
            {
                _logger.LogInformation("Heartbeat already started for fixture {0}", args.FixtureId);
                return;
            }

            var heartbeatProducer =
                _heartbeatProducers.GetOrAdd(args.FixtureId, _heartbeatProducerFactory.Create(args.FixtureId, args.SportId));

            await heartbeatProducer.StartHeartbeatAsync();
            // Attaching after the start still catches the first event, which comes one Expiration
            // later.
            heartbeatProducer.HeartbeatStateRefreshed += RaiseHeartbeatStateRefreshed;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to start heartbeat for fixture {0}", args.FixtureId);
        }
    }

    private async void OnPublishHeartbeatPublishStopped(object sender, HeartbeatPublishStateEventArgs args)
    {
        try
        {
            // Unknown fixture ids are ignored, and removal comes first, so each producer is
            // stopped by only one caller.
            if (!_heartbeatProducers.TryRemove(args.FixtureId, out var heartbeatProducer))
            {
                return;
            }

            await heartbeatProducer.StopHeartbeatAsync();
            heartbeatProducer.Dispose();
            heartbeatProducer.HeartbeatStateRefreshed -= RaiseHeartbeatStateRefreshed;
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Failed to stop heartbeat for fixture {0}", args.FixtureId);
        }
    }

    /// <summary>
    /// Re-raises with this service as sender; the args pass through unchanged, and their FixtureId
    /// tells which producer reported.
    /// </summary>
    private void RaiseHeartbeatStateRefreshed(object sender, HeartbeatStateEventArgs args)
    {
        try
        {
            HeartbeatStateRefreshed?.Invoke(this, args);
        }
        catch (Exception e)
        {
            _logger.LogError(e, e.Message);
        }
    }

    public void Dispose()
    {
        // Producers stop in parallel, so the total wait is about one StopTimeout rather than one
        // per producer.
        Task.WaitAll(_heartbeatProducers.Values.ToArray().Select(item => Task.Run(() =>
        {
            item.StopHeartbeatAsync();
            item.HeartbeatStateRefreshed -= RaiseHeartbeatStateRefreshed;
        })).ToArray());
        
        _heartbeatProducers.Clear();
    }
}
