/*
 * Keeps the challenge entries in the shared action log in step with a fixture's challenge events.
 * The constructor installs this handler as the aggregator's ChallengeEvents. RegisterEvents then
 * ties each event type to a typed HandleEvent overload on the aggregator's dispatcher, so it must
 * run before events arrive. An added challenge becomes a new ChallengeAction that is appended
 * through the aggregator. Each later set or edit event finds that action by its aggregate id,
 * changes fields in place and raises GameActionUpdated. Set initialisation may reset both teams'
 * challenge counts on the scoreboard.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.LiveStats.Aggregation.Dispatchers;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;

public class ChallengeEventHandler : IEventHandler, IChallengeEvents
{
    private readonly SharedActionAggregator _aggregator;

    public ChallengeEventHandler(SharedActionAggregator aggregator)
    {
        _aggregator = aggregator;
        // Wires the aggregator back to this instance, so the set-initialise handler raises its
        // count update through this same object.
        _aggregator.ChallengeEvents = this;
    }

    public event EventHandler<ChallengeCountUpdatedEventArgs>? ChallengeCountUpdated;

    /// <summary>
    /// Builds the shared fields from the event, then notifies ChallengeCountUpdated subscribers;
    /// with no subscribers nothing happens.
    /// </summary>
    public void RaiseChallengeCountUpdated(VolleyballEvent @event, bool isRebootstrapping, int teamOneChallengeCount, int teamTwoChallengeCount)
    {
        var args = new ChallengeCountUpdatedEventArgs(
            BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping),
            teamOneChallengeCount,
            teamTwoChallengeCount);

        ChallengeCountUpdated?.Invoke(this, args);
    }

    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;
        // Each Register call binds one event type to the HandleEvent overload whose parameter type
        // matches it, picked by C# overload resolution.
        dispatcher.Register<GamesetInitializedEvent>(this, HandleEvent);
        dispatcher.Register<ChallengeAddedEvent>(this, HandleEvent);
        dispatcher.Register<ChallengeCallerSetEvent>(this, HandleEvent);
        dispatcher.Register<ChallengeReasonSetEvent>(this, HandleEvent);
        dispatcher.Register<ChallengeOutcomeSetEvent>(this, HandleEvent);
        dispatcher.Register<ChallengePointOutcomeSetEvent>(this, HandleEvent);
        dispatcher.Register<ChallengeEditedEvent>(this, HandleEvent);
    }

    // Initialize 
    private void HandleEvent(GamesetInitializedEvent @event)
    {
        // When the ruleset keeps challenges across sets, return before touching state, so counts
        // carry over and no update is raised. Example: counts of 1 and 2 at the end of set one
        // become 0 and 0 when reset is on, and stay 1 and 2 otherwise.
        if (!Ruleset.Challenge.IsResetForEachSet) return;

        var sharedActionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        sharedActionValue.GameScore.Scoreboard.TeamOneChallengeCount = 0;
        sharedActionValue.GameScore.Scoreboard.TeamTwoChallengeCount = 0;
        // Listeners get the fixture value's rebootstrapping flag along with the zeroed counts.
        _aggregator.ChallengeEvents.RaiseChallengeCountUpdated(@event, sharedActionValue.IsRebootstrapping, 0, 0);
    }

    // Add
    private void HandleEvent(ChallengeAddedEvent @event)
    {
        // Only the caller comes from this event; the handlers below fill reason and outcomes,
        // finding the action by the same AggregateId.
        var action = new ChallengeAction(
            @event.AggregateId,
            @event.UtcEventTime,
            @event.GamesetNumber,
            @event.ChallengedActionId,
            @event.Caller);

        // AddGameAction appends to the log and raises GameActionAddedAfter itself, so no separate
        // notification is needed here.
        _aggregator.AddGameAction(@event, action);
    }

    private void HandleEvent(ChallengeCallerSetEvent @event)
    {
        var sharedActionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // UpdateGameAction is given the event's aggregate id, runs the lambda on the
        // ChallengeAction and returns the action that the update notification carries.
        var action = sharedActionValue.ActionLog.UpdateGameAction<ChallengeAction>(
            @event.AggregateId,
            x =>
            {
                x.Caller = @event.Caller;
            });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedActionValue.IsRebootstrapping, action);
    }

    private void HandleEvent(ChallengeReasonSetEvent @event)
    {
        var sharedActionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var action = sharedActionValue.ActionLog.UpdateGameAction<ChallengeAction>(
            @event.AggregateId,
            x =>
            {
                x.Reason = @event.Reason;
            });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedActionValue.IsRebootstrapping, action);
    }

    private void HandleEvent(ChallengeOutcomeSetEvent @event)
    {
        var sharedActionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var action = sharedActionValue.ActionLog.UpdateGameAction<ChallengeAction>(
            @event.AggregateId,
            x =>
            {
                x.Outcome = @event.Outcome;
            });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedActionValue.IsRebootstrapping, action);
    }

    private void HandleEvent(ChallengePointOutcomeSetEvent @event)
    {
        var sharedActionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        var action = sharedActionValue.ActionLog.UpdateGameAction<ChallengeAction>(
            @event.AggregateId,
            x =>
            {
                x.PointOutcome = @event.PointOutcome;
            });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedActionValue.IsRebootstrapping, action);
    }

    private void HandleEvent(ChallengeEditedEvent @event)
    {
        var sharedActionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

        // An edit overwrites all four challenge fields at once from the event's Challenge and sets
        // the user flag, replacing values from earlier set events.
        var action = sharedActionValue.ActionLog.UpdateGameAction<ChallengeAction>(
            @event.AggregateId,
            x =>
            {
                x.Caller = @event.Challenge.Caller;
                x.Reason = @event.Challenge.Reason;
                x.Outcome = @event.Challenge.Outcome;
                x.PointOutcome = @event.Challenge.PointOutcome;
                x.IsUserFlagged = @event.IsUserFlagged;
            });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedActionValue.IsRebootstrapping, action);
    }
}
