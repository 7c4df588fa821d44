/*
 * Keeps one ConnectionStateValue per fixture as a read model. For each fixture, feed and
 * direction, it decides whether a connection starts now, waits for authentication, waits until the
 * lead time before game start, or does not start. Derived classes supply the start and stop
 * actions, the coverage sources and the fixture flags through the abstract members. Schedule and
 * Stop apply the shared gating checks before calling those actions. Deferred starts live in
 * _schedulers. Enable, Disable, Schedule and Dispose cancel them, and handler exceptions from the
 * four events are logged rather than thrown.
 */
using System.Collections.Concurrent;
using QuadeTra.LiveStats.Aggregation.V2;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Connection.Models;
using QuadeTra.LiveStats.Connection.Models.Arguments;
using QuadeTra.LiveStats.Connection.Services.Schedulers;
using QuadeTra.LiveStats.Connection.Services.Settings;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Models;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Connection.Services;

public abstract class ConnectionStateAggregatorBase
    : ReadModelAggregatorBase<ConnectionStateValue>, IDisposable, IPublishStateHandler,
        ISubscriberStateHandler
{
    public event EventHandler<ConnectionErrorEventArgs>? PublishErrorOccurred;

    public event EventHandler<CoverageStatusEventArgs>? PublishableStatusChanged;

    public event EventHandler<ConnectionErrorEventArgs>? SubscriberErrorOccurred;

    public event EventHandler<CoverageStatusEventArgs>? SubscribableStatusChanged;

    protected override bool RecreateAggregatedValueOnBootstrap => true;

    protected readonly TimeProvider TimeProvider;
    private readonly IOptions<ConnectionSettings> _options;
    private readonly IActionSchedulerFactory _actionSchedulerFactory;
    private readonly IAuthenticationService _authenticationService;
    /// <summary>
    /// Only Enable and Disable take this lock. Schedule and Stop read state without it.
    /// </summary>
    private readonly object _lockObj = new();
    /// <summary>
    /// Holds at most one pending scheduler per fixture, feed and direction. TryAdd does not
    /// overwrite an existing entry, so Schedule cancels the old one before adding a new one.
    /// </summary>
    private readonly ConcurrentDictionary<(string fixtureId, FeedType feed, ConnectionType connection), IActionScheduler> _schedulers = new();

    protected ConnectionStateAggregatorBase(
        TimeProvider timeProvider,
        IEventStreamSubscriber eventStreamSubscriber,
        IActionSchedulerFactory actionSchedulerFactory,
        IAuthenticationService authenticationService,
        IOptions<ConnectionSettings> options,
        int invocationPriority = 0) : base(
        eventStreamSubscriber,invocationPriority)
    {
        TimeProvider = timeProvider;
        _actionSchedulerFactory = actionSchedulerFactory;
        _authenticationService = authenticationService;
        _options = options;
    }

    /// <summary>
    /// This is true inside the window or once the game has started. A start that comes in late
    /// therefore connects at once instead of scheduling a start time that has already passed.
    /// </summary>
    protected virtual bool AllowToConnect(FeedType feed, ConnectionType connection, ConnectionStateValue value)
    {
        return value.IsTimeForConnectionStart(feed, connection, TimeProvider.GetUtcNow().UtcDateTime)
            || value.IsGameStarted;
    }

    /// <summary>
    /// This is only reached when AllowToConnect was false. In the base rules it is then always
    /// true, so the final "Not starting" branch in Schedule is reached only through overrides.
    /// </summary>
    protected virtual bool AllowToSchedule(FeedType feed, ConnectionType connection, ConnectionStateValue value)
    {
        return !value.IsTimeForConnectionStart(feed, connection, TimeProvider.GetUtcNow().UtcDateTime);
    }

    /// <summary>
    /// The base version never vetoes. An override returning true blocks the start after any pending
    /// scheduler has already been cancelled.
    /// </summary>
    protected virtual bool AllowToStop(FeedType feed, ConnectionType connection, ConnectionStateValue value)
    {
        return false;
    }

    public PublishProgressState GetPublishProgressState(string fixtureId, FeedType feed)
    {
        var value = GetOrCreateAggregatedValue(fixtureId);
        return value.GetProgress(feed);
    }

    public void SetPublishProgressState(string fixtureId, FeedType feed, PublishProgressState progressState)
    {
        var value = GetOrCreateAggregatedValue(fixtureId);
        value.SetProgress(feed, progressState);
    }

    public IConnectionState GetPublishState(string fixtureId, FeedType feed)
    {
        var value = GetOrCreateAggregatedValue(fixtureId);
        return value.GetState(feed, ConnectionType.Publishing);
    }

    public IConnectionState GetSubscriberState(string fixtureId, FeedType feed)
    {
        var value = GetOrCreateAggregatedValue(fixtureId);
        return value.GetState(feed, ConnectionType.Subscriber);
    }

    /// <summary>
    /// The pending scheduler is cancelled first, so a deferred start cannot fire after the
    /// connection is marked enabled. The cancel runs outside the lock.
    /// </summary>
    protected void Enable(string fixtureId, FeedType feed, ConnectionType connection)
    {
        CancelScheduler(fixtureId, feed, connection);
        lock (_lockObj)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            value.Enable(feed, connection);
            Logger.Info("[{0}]: {1} {2} connection enabled.", fixtureId, connection, feed);
        }
    }

    protected void Disable(string fixtureId, FeedType feed, ConnectionType connection)
    {
        CancelScheduler(fixtureId, feed, connection);
        lock (_lockObj)
        {
            var value = GetOrCreateAggregatedValue(fixtureId);
            value.Disable(feed, connection);
            Logger.Info("[{0}]: {1} {2} connection disabled.", fixtureId, connection, feed);
        }
    }
    
    /// <summary>
    /// The checks run in this order: rebootstrapping, game start time, service switch, coverage,
    /// already enabled. After those, any old scheduler is cancelled, then the veto, then connect
    /// now or defer, then schedule for later.
    /// </summary>
    protected virtual void Schedule(string fixtureId, FeedType feed, ConnectionType connection,
        Action startConnection)
    {
        var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

        // Ignore if we are currently bootstrapping
        if (aggregatedValue.IsRebootstrapping)
        {
            return;
        }

        var state = aggregatedValue.GetState(feed, connection);
        var gameStartTimeUtc = aggregatedValue.GameStartTimeUtc;
        // Without a known game start time nothing is started or scheduled. A later Schedule call
        // is needed once the time is set.
        if (!gameStartTimeUtc.HasValue)
        {
            return;
        }

        if (!IsServiceEnabled(feed, connection))
        {
            Logger.Info("[{0}]: Not starting {1} {2} connection - service disabled.", fixtureId, connection, feed);
            return;
        }

        if (!state.IsCovered)
        {
            Logger.Info("[{0}]: Not starting {1} {2} connection - not covered.", fixtureId, connection, feed);
            return;
        }

        // An enabled connection is skipped so that it is not started a second time.
        if (state.IsEnabled)
        {
            Logger.Info("[{0}]: Not starting {1} {2} connection - already enabled.", fixtureId, connection, feed);
            return;
        }

        // Make sure we cancel any existing scheduler
        CancelScheduler(fixtureId, feed, connection);

        if (AllowToStop(feed, connection, aggregatedValue))
        {
            Logger.Info("[{0}]: Not starting {1} {2} connection - allowing to stop.", fixtureId, connection, feed);
            return;
        }

        if (AllowToConnect(feed, connection, aggregatedValue))
        {
            Logger.Info("[{0}]: Ready {1} {2} connection - allowing to connect.", fixtureId, connection, feed);
            if (IsAuthenticated())
            {
                Logger.Info("[{0}]: Starting {1} {2} connection.", fixtureId, connection, feed);
                startConnection();
            }
            else
            {
                // The start action is handed to the factory together with IsAuthenticated as its
                // condition, and no start time is given.
                Logger.Info("[{0}]: Scheduling {1} {2} connection after is authentication.", fixtureId, connection,
                    feed);
                _schedulers.TryAdd((fixtureId, feed, connection),
                    _actionSchedulerFactory.Create(startConnection, IsAuthenticated));
            }

            return;
        }

        if (AllowToSchedule(feed, connection, aggregatedValue))
        {
            Logger.Info("[{0}]: Ready {1} {2} connection - allowing to schedule.", fixtureId, connection, feed);
            // For example, with an 18:00 game start, a 45-minute lead and a time of 12:00, the
            // start time is 17:15. The remaining time is 5h15m, which is logged as 315 minutes.
            var connectionStartTime = state.GetConnectionStartTime(gameStartTimeUtc.Value);
            var remainingTimeTillConnectionStart =
                state.GetRemainingTimeTillConnectionStart(gameStartTimeUtc.Value, TimeProvider.GetUtcNow().UtcDateTime);

            // A start more than 14 days ahead is only warned about and nothing is stored. A later
            // Schedule call has to pick it up.
            if (remainingTimeTillConnectionStart > TimeSpan.FromDays(14))
            {
                Logger.Warn("[{0}]: Not starting {1} {2} connection - is more than 2 weeks in advance.", fixtureId,
                    connection, feed);
            }
            else
            {
                Logger.Info("[{0}]: Scheduling {1} {2} connection after {3} minutes.", fixtureId, connection, feed,
                    remainingTimeTillConnectionStart.TotalMinutes);
                _schedulers.TryAdd((fixtureId, feed, connection),
                    _actionSchedulerFactory.Create(startConnection, connectionStartTime, IsAuthenticated));
            }

            return;
        }

        Logger.Info("[{0}]: Not starting {1} {2} connection.", fixtureId, connection, feed);
    }

    /// <summary>
    /// Stop calls stopConnection whatever IsEnabled is. It changes neither IsEnabled nor
    /// _schedulers itself.
    /// </summary>
    protected virtual void Stop(string fixtureId, FeedType feed, ConnectionType connection, Action stopConnection)
    {
        var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

        // Ignore if we are currently bootstrapping
        if (aggregatedValue.IsRebootstrapping)
        {
            return;
        }

        var state = aggregatedValue.GetState(feed, connection);
        if (!IsServiceEnabled(feed, connection))
        {
            Logger.Info("[{0}]: Not stopping {1} {2} connection - service disabled.", fixtureId, connection, feed);
            return;
        }

        if (!state.IsCovered)
        {
            Logger.Info("[{0}]: Not stopping {1} {2} connection - not covered.", fixtureId, connection, feed);
            return;
        }

        Logger.Info("[{0}]: Stopping {1} {2} connection. Current 'Enabled' status - {3}.", fixtureId, connection, feed,
            state.IsEnabled);
        stopConnection();
    }

    protected void CancelScheduler(string fixtureId, FeedType feed, ConnectionType connection)
    {
        // When no entry exists for the key, this does nothing.
        var key = (fixtureId, feed, connection);
        if (_schedulers.TryGetValue(key, out var scheduler))
        {
            scheduler.Cancel();
            _schedulers.TryRemove(key, out _);
            Logger.Debug("[{0}]: Connection {1} {2} scheduler was canceled.", fixtureId, connection, feed);
        }
    }

    protected void RaisePublishErrorOccurred(string fixtureId, FeedType feed, string message)
    {
        // Any exception from a handler is logged and not passed to the caller. A throwing handler
        // still stops any later handlers in the invocation list from running.
        try
        {
            PublishErrorOccurred?.Invoke(this, new ConnectionErrorEventArgs(fixtureId, feed, message));
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error handling {0}", nameof(PublishErrorOccurred));
        }
    }

    protected void RaisePublishableStatusChanged(string fixtureId, FeedType feed, bool isCovered)
    {
        try
        {
            PublishableStatusChanged?.Invoke(this, new CoverageStatusEventArgs(fixtureId, feed, isCovered));
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error handling {0}", nameof(PublishableStatusChanged));
        }
    }

    protected void RaiseSubscriberErrorOccurred(string fixtureId, FeedType feed, string message)
    {
        try
        {
            SubscriberErrorOccurred?.Invoke(this, new ConnectionErrorEventArgs(fixtureId, feed, message));
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error handling {0}", nameof(SubscriberErrorOccurred));
        }
    }

    protected void RaiseSubscribableStatusChanged(string fixtureId, FeedType feed, bool isCovered)
    {
        try
        {
            SubscribableStatusChanged?.Invoke(this, new CoverageStatusEventArgs(fixtureId, feed, isCovered));
        }
        catch (Exception ex)
        {
            Logger.Error(ex, "Error handling {0}", nameof(SubscribableStatusChanged));
        }
    }

    /// <summary>
    /// Post-game edit and re-streaming fixtures are never started automatically after a
    /// rebootstrap. Every other fixture runs the publish schedulers first, then the subscriber
    /// schedulers.
    /// </summary>
    protected override void AfterRebootstrap(string fixtureId, [NotNull] ConnectionStateValue aggregatedValue)
    {
        if (aggregatedValue.IsPostGameEdit || aggregatedValue.IsReStreaming)
        {
            return;
        }

        Logger.Debug("[{0}]: Starting all publishes after rebootstrap.", fixtureId);
        StartAllPublishSchedulers(fixtureId);

        Logger.Debug("[{0}]: Starting all subscribers after rebootstrap.", fixtureId);
        StartAllSubscribersSchedulers(fixtureId);
    }

    /// <summary>
    /// The three fixture flags are read once here and fixed for the life of the value. Lead times
    /// come from the options.
    /// </summary>
    protected override ConnectionStateValue CreateAggregatedValue(string fixtureId)
    {
        var isPostGameEdit = IsPostGameEdit(fixtureId);
        var isReStreaming = IsReStreaming(fixtureId);
        var isGameTakeover = IsGameTakeover(fixtureId);
        var aggregatedValue = new ConnectionStateValue(fixtureId, _options.Value.PublishTimesBeforeGameStart,
            _options.Value.SubscribeTimesBeforeGameStart,
            isPostGameEdit, isReStreaming, isGameTakeover);

        // Every FeedType gets coverage callbacks for both directions. Each lambda captures
        // aggregatedValue and the current feed, so the derived class can set coverage on this
        // value whenever it calls them.
        foreach (FeedType type in Enum.GetValues(typeof(FeedType)))
        {
            SetPublishable(fixtureId, type,
                isPublishable => aggregatedValue.SetIsCovered(type, isPublishable, ConnectionType.Publishing));
            SetSubscribable(fixtureId, type,
                isSubscribable => aggregatedValue.SetIsCovered(type, isSubscribable, ConnectionType.Subscriber));
        }

        return aggregatedValue;
    }

    public abstract void StartPublishScheduler(string fixtureId, FeedType feed);
    public abstract void StopPublish(string fixtureId, FeedType feed);
    public abstract void StartAllPublishSchedulers(string fixtureId);
    public abstract void StopAllPublishes(string fixtureId);
    protected abstract void SetPublishable(string fixtureId, FeedType feed, Action<bool> setPublishable);

    public abstract void StartSubscriberScheduler(string fixtureId, FeedType feed);
    public abstract void StopSubscriber(string fixtureId, FeedType feed);
    public abstract void StartAllSubscribersSchedulers(string fixtureId);
    public abstract void StopAllSubscribers(string fixtureId);
    protected abstract void SetSubscribable(string fixtureId, FeedType feed, Action<bool> setSubscribable);

    protected abstract bool IsPostGameEdit(string fixtureId);
    protected abstract bool IsReStreaming(string fixtureId);
    protected abstract bool IsGameTakeover(string fixtureId);

    private bool IsAuthenticated()
    {
        return _authenticationService.IsAuthenticated();
    }

    /// <summary>
    /// A feed that is missing from either dictionary counts as disabled.
    /// </summary>
    private bool IsServiceEnabled(FeedType feed, ConnectionType connection)
    {
        return connection == ConnectionType.Publishing ?
               _options.Value.ArePublishServicesEnabled.TryGetValue(feed, out var value1) && value1 :
               _options.Value.AreSubscriberServicesEnabled.TryGetValue(feed, out var value) && value;
    }

    #region IDisposable 

    /// <summary>
    /// Cancels every pending scheduler and empties the map. Running connections and event
    /// subscribers are left as they are.
    /// </summary>
    public void Dispose()
    {
        foreach (var (_, scheduler) in _schedulers)
        {
            scheduler.Cancel();
        }

        _schedulers.Clear();
    }

    #endregion
}
