/*
 * Holds one SharedActionValue per fixture id on top of the read-model aggregator base, and acts as
 * the hub that the event handlers share. Handlers register on its Dispatcher and fill its nullable
 * event-interface slots, which other handlers then call to notify listeners. AddGameAction appends
 * an action to the fixture's log and announces it with the id of the action it follows.
 * Bootstrapping-start notices from the subscriber are raised again as its own event.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Aggregation.V2;
using IEventStreamSubscriber = QuadeTra.LiveStats.Aggregation.V2.IEventStreamSubscriber;
using BootstrappingStatusEventHandler = QuadeTra.LiveStats.Aggregation.V2.BootstrappingStatusEventHandler;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators;

public class SharedActionAggregator : QuadeTra.LiveStats.Aggregation.V2.ReadModelAggregatorBase<SharedActionValue>, ISharedActionAggregator
{
    public SharedActionAggregator(IEventStreamSubscriber eventStreamSubscriber)
        : base(eventStreamSubscriber, 0)
    {
        eventStreamSubscriber.BootstrappingStarted += HandleBootstrappingStarted;
    }

    public Dispatcher EventDispatcher => Dispatcher;

    public event BootstrappingStatusEventHandler? BootstrappingStarted;

    /// <summary>
    /// Each of these slots starts null and is filled by the handler that implements that interface,
    /// as ChallengeEventHandler does for ChallengeEvents in its constructor.
    /// </summary>
    public IScoreboardEvents? ScoreboardEvents { get; set; }

    public IGameNoteEvents? GameNoteEvents { get; set; }

    public IGameSetupEvents? GameSetupEvents { get; set; }

    public IGamesetEvents? GamesetEvents { get; set; }

    public IGameActionEvents? GameActionsEvents { get; set; }

    public IMatchEvents? MatchEvents { get; set; }

    public IInterruptionEvents? InterruptionEvents { get; set; }

    public IScoreReliabilityEvents? ScoreReliabilityEvents { get; set; }

    public ISubstitutionEvents? SubstitutionEvents { get; set; }

    public IChallengeEvents? ChallengeEvents { get; set; }

    public ISharedActionValue GetSharedValue(string fixtureId) => GetOrCreateAggregatedValue(fixtureId);

    protected override SharedActionValue CreateAggregatedValue(string fixtureId) => new(fixtureId);

    protected override void AfterRebootstrap(string fixtureId, SharedActionValue aggregatedValue)
    {
    }

    internal SharedActionValue GetOrCreateActionLogValue(string fixtureId) => GetOrCreateAggregatedValue(fixtureId);

    public void AddGameAction(VolleyballEvent @event, GameAction action)
    {
        var sharedActionValue = GetOrCreateActionLogValue(@event.FixtureId);
        // The last action is read before the append. For a log holding A then B, adding C
        // therefore reports B as the action it follows; on an empty log the id is null.
        var previousAction = sharedActionValue.ActionLog.GetLastGameActionOrDefault();

        sharedActionValue.ActionLog.AddGameAction(action);

        GameActionsEvents.RaiseGameActionAddedAfter(@event, sharedActionValue.IsRebootstrapping, previousAction?.Id, action);
    }

    /// <summary>
    /// Passes the notice on to listeners registered here; with none, it is dropped.
    /// </summary>
    private void HandleBootstrappingStarted(BootstrappingStatusEventArgs args)
    {
        BootstrappingStarted?.Invoke(args);
    }
}
