/*
 * Keeps one PublishStateValue per fixture and decides when each publish type may start. Derived
 * classes supply the post-game-edit, re-streaming, takeover and publishable facts and the start
 * and stop actions. SchedulePublish either runs a start action at once or hands it to an
 * IActionScheduler that waits for a delay and for authentication; these schedulers are held in a
 * map keyed by fixture and type. EnablePublish and DisablePublish cancel any pending scheduler and
 * set the enabled flag, which later SchedulePublish calls check. After a rebootstrap, all
 * schedulers restart unless the fixture is in post-game edit or re-streaming.
 */
using System;
using System.Collections.Concurrent;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Publish.Interfaces;
using QuadeTra.LiveStats.Publish.Models;
using QuadeTra.LiveStats.Publish.Schedulers;
using QuadeTra.LiveStats.Publish.Settings;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Publish;

public abstract class PublishStateAggregatorBase : ReadModelAggregatorBase<PublishStateValue>, IDisposable,
                                                   IPublishStateHandler
{
    /// <summary>
    /// Serialises the enabled-flag changes in EnablePublish and DisablePublish; the reads and
    /// scheduling in other methods do not take this lock.
    /// </summary>
    private readonly object _lockObj = new();
    /// <summary>
    /// Holds at most one pending scheduler per fixture and publish type: TryAdd keeps an existing
    /// entry, and CancelPublishScheduler removes an entry after cancelling it.
    /// </summary>
    private readonly ConcurrentDictionary<(string FixtureId, PublishType PublishType), IActionScheduler> _publishSchedulers = new();
    private readonly IActionSchedulerFactory _publishSchedulerFactory;
    private readonly IAuthenticationService _authenticationService;
    /// <summary>
    /// Supplies the per-type lead times for new fixture values and the per-type service switches
    /// that are checked before starting or stopping.
    /// </summary>
    private readonly IOptions<PublishSettings> _options;

    protected PublishStateAggregatorBase(
        IEventStreamSubscriber eventStreamSubscriber,
        IActionSchedulerFactory publishSchedulerFactory,
        IAuthenticationService authenticationService,
        IOptions<PublishSettings> options,
        int invocationPriority = 0)
        : base(eventStreamSubscriber, invocationPriority)
    {
        _publishSchedulerFactory = publishSchedulerFactory;
        _authenticationService = authenticationService;
        _options = options;
    }

    protected override bool RecreateAggregatedValueOnBootstrap => true;

    public IPublishState GetPublishState(string fixtureId, PublishType publishType)
    {
        // Can build the fixture's value through CreateAggregatedValue, and so trigger the derived
        // SetPublishable calls, if no value exists yet.
        var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

        return aggregatedValue.GetPublishState(publishType);
    }

    public abstract void StartPublishScheduler(string fixtureId, PublishType publishType);
    public abstract void StopPublish(string fixtureId, PublishType publishType);
    public abstract void StartAllPublishSchedulers(string fixtureId);
    public abstract void StopAllPublishes(string fixtureId);
    public event EventHandler<PublishErrorEventArgs>? PublishErrorOccurred;
    public event EventHandler<PublishableStatusEventArgs>? PublishableStatusChanged;

    protected abstract void SetPublishable(string fixtureId, PublishType publishType, Action<bool> setPublishable);
    protected abstract bool IsPostGameEdit(string fixtureId);
    protected abstract bool IsReStreaming(string fixtureId);
    protected abstract bool IsGameTakeover(string fixtureId);

    protected void EnablePublish(string fixtureId, PublishType publishType)
    {
        // Cancelling first keeps a pending delayed start from firing after the publish is already
        // marked enabled; this step runs outside the lock.
        CancelPublishScheduler(fixtureId, publishType);

        lock (_lockObj)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

            aggregatedValue.EnablePublish(publishType);

            Logger.Info("[{0}]: {1} publish enabled.", fixtureId, publishType);
        }
    }

    protected void DisablePublish(string fixtureId, PublishType publishType)
    {
        // A pending start is cancelled so that an older scheduler cannot start a publish that is
        // now disabled.
        CancelPublishScheduler(fixtureId, publishType);

        lock (_lockObj)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);

            aggregatedValue.DisablePublish(publishType);

            Logger.Info("[{0}]: {1} publish disabled.", fixtureId, publishType);
        }
    }

    /// <summary>
    /// The checks run in order: a rebootstrapping fixture or an unknown start time returns without
    /// logging, and then a disabled service, a type that is not publishable or a publish that is
    /// already enabled each return with a log line.
    /// </summary>
    protected virtual void SchedulePublish(string fixtureId, PublishType publishType, Action startPublishAction)
    {
        var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
        var publishState = aggregatedValue.GetPublishState(publishType);
        var timeToGameStart = aggregatedValue.GetTimeToGameStart();

        if (aggregatedValue.IsRebootstrapping || timeToGameStart == null)
        {
            return; // start is scheduled after rebootstrap
        }

        // A type missing from ArePublishServicesEnabled leaves isEnabled at false, so it counts as
        // disabled.
        _options.Value.ArePublishServicesEnabled.TryGetValue(publishType, out var isEnabled);
        if (!isEnabled)
        {
            Logger.Info("[{0}]: Not starting {1} publish - service disabled", fixtureId, publishType);
            return;
        }

        if (!publishState.IsPublishable)
        {
            Logger.Info("[{0}]: Not starting {1} publish - not publishable.", fixtureId, publishType);
            return; // not publishable
        }

        if (publishState.IsEnabled)
        {
            Logger.Info("[{0}]: Not starting {1} publish - enabled.", fixtureId, publishType);
            return; // is already enabled
        }

        // Any older scheduler for this key is cancelled and removed, so the TryAdd calls below can
        // register the new one.
        CancelPublishScheduler(fixtureId, publishType);

        // Ready means the fixture is not rebootstrapping and either the game has started or the
        // start lies within this type's lead time.
        var isPublishReady = aggregatedValue.IsPublishReady(publishType);
        if (isPublishReady)
        {
            if (IsAuthenticated())
            {
                Logger.Info("[{0}]: Starting {1} publish.", fixtureId, publishType);
                startPublishAction();
            }
            else
            {
                Logger.Info("[{0}]: Scheduling {1} publish after is authenticated.", fixtureId, publishType);
                // With no delay, the scheduler checks IsAuthenticated at once and then every 30
                // seconds, and runs the start action once it returns true; no timeout is set.
                _publishSchedulers.TryAdd((fixtureId, publishType),
                    _publishSchedulerFactory.Create(startPublishAction, IsAuthenticated, null));
            }
        }
        else
        {
            // Not ready means the start is at least the lead time away, so this value is normally
            // zero or positive. Example: a start 3 hours away with a 30-minute lead gives 150
            // minutes.
            var publishTime = timeToGameStart.Value - publishState.PublishTimeBeforeGameStart;

            // ignore long durations ( > 2 weeks).
            // To avoid publishing data too early, do not schedule something that happens in two weeks.
            if (publishTime > TimeSpan.FromDays(14))
            {
                Logger.Warn("[{0}]: Not starting {1} publish - is more than 2 weeks in advance.", fixtureId, publishType);
                return;
            }

            Logger.Info("[{0}]: Scheduling {1} publish after {2} minutes.", fixtureId, publishType, publishTime.TotalMinutes);
            // The scheduler waits for publishTime and then still requires authentication before it
            // runs the start action.
            _publishSchedulers.TryAdd((fixtureId, publishType),
                _publishSchedulerFactory.Create(startPublishAction, publishTime, IsAuthenticated, null));
        }
    }

    /// <summary>
    /// Stops whatever the enabled flag says, since that flag is only logged; unlike
    /// SchedulePublish, it neither cancels a pending scheduler nor needs a known start time.
    /// </summary>
    protected virtual void StopPublish(string fixtureId, PublishType publishType, Action stopPublishAction)
    {
        var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
        var publishState = aggregatedValue.GetPublishState(publishType);

        if (aggregatedValue.IsRebootstrapping)
        {
            return;
        }

        // Missing service entries count as disabled here too, so those types are never stopped
        // through this method.
        _options.Value.ArePublishServicesEnabled.TryGetValue(publishType, out var isEnabled);
        if (!isEnabled)
        {
            Logger.Info("[{0}]: Not stopping {1} publish - service disabled", fixtureId, publishType);
            return;
        }

        if (!publishState.IsPublishable)
        {
            Logger.Info("[{0}]: Not stopping {1} publish - not publishable.", fixtureId, publishType);
            return; // not publishable
        }

        var isEnabledFor = publishState.IsEnabled;

        Logger.Info("[{0}]: Stopping {1} publish. Current 'Enabled' status - {2}", fixtureId, publishType, isEnabledFor);
        stopPublishAction();
    }

    protected void CancelPublishScheduler(string fixtureId, PublishType publishType)
    {
        // Cancelling signals the scheduler's token, but a scheduler whose action has already begun
        // is not interrupted.
        var key = (FixtureId: fixtureId, PublishType: publishType);
        if (_publishSchedulers.TryGetValue(key, out var publishScheduler))
        {
            publishScheduler.Cancel();
            _publishSchedulers.TryRemove(key, out _);
        }
    }

    protected void RaisePublishErrorOccurred(string fixtureId, PublishType publishType, string message)
    {
        // Handler exceptions are logged and swallowed so that publishing logic carries on; a
        // handler that throws still stops later subscribers to the same event from running.
        try
        {
            PublishErrorOccurred?.Invoke(this, new PublishErrorEventArgs(fixtureId, publishType, message));
        }
        catch (Exception e)
        {
            Logger.Error(e, "Error handling {0}", nameof(PublishErrorOccurred));
        }
    }

    protected void RaisePublishableStatusChanged(string fixtureId, PublishType publishType, bool isPublishable)
    {
        // Handler exceptions are handled the same way as in RaisePublishErrorOccurred.
        try
        {
            PublishableStatusChanged?.Invoke(this, new PublishableStatusEventArgs(fixtureId, publishType, isPublishable));
        }
        catch (Exception e)
        {
            Logger.Error(e, "Error handling {0}", nameof(PublishableStatusChanged));
        }
    }

    protected override void AfterRebootstrap(string fixtureId, PublishStateValue aggregatedValue)
    {
        // The takeover flag is not checked here, so takeover fixtures still restart.
        if (aggregatedValue.IsPostGameEdit || aggregatedValue.IsReStreaming) // don't auto-start while in post-game edit
        {
            return;
        }

        Logger.Debug("[{0}]: Starting all publishes after rebootstrap.", fixtureId);
        StartAllPublishSchedulers(fixtureId);
    }

    protected override PublishStateValue CreateAggregatedValue(string fixtureId)
    {
        // These facts are read once, when the value is created, and stay fixed in
        // PublishStateValue.
        var postGameEdit = IsPostGameEdit(fixtureId);
        var reStreaming = IsReStreaming(fixtureId);
        var takeover = IsGameTakeover(fixtureId);
        var result = new PublishStateValue(fixtureId, _options.Value.PublishTimesBeforeGameStart, postGameEdit, reStreaming, takeover);

        // Check if publish is available
        foreach (PublishType publishType in Enum.GetValues(typeof(PublishType)))
        {
            // The derived class receives a callback that writes into this value. Each loop
            // iteration captures its own publishType, so even a deferred call updates the right
            // type. A type that is never reported stays not publishable.
            SetPublishable(fixtureId, publishType,
                isPublishable => result.SetPublishable(publishType, isPublishable));
        }

        return result;
    }

    private bool IsAuthenticated()
    {
        var result = _authenticationService.IsAuthenticated();

        return result;
    }

    public void Dispose()
    {
        // Cancels every pending scheduler before clearing the map, so no delayed start that is
        // still waiting runs after disposal.
        foreach (var publishScheduler in _publishSchedulers)
        {
            publishScheduler.Value.Cancel();
        }

        _publishSchedulers.Clear();
    }
}
