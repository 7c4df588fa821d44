/*
 * Holds one GameStateValue per fixture and wires clock, match and period handlers onto its event
 * dispatcher. Each handler gets this aggregator, reaches the dispatcher through EventDispatcher
 * and the fixture value through GetAggregatedValue. Match-state changes are published back out
 * through RaiseMatchStateChanged.
 */
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.StateAggregators;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.States;

public sealed class GameStateAggregator : ReadModelAggregatorBase<GameStateValue>, IGameStateAggregator
{
    public Dispatcher EventDispatcher => Dispatcher;

    public event EventHandler<MatchStateChangedEventArgs>? OnMatchStateChanged;

    protected override bool RecreateAggregatedValueOnBootstrap => true;

    public GameStateAggregator(IEventStreamSubscriber eventStreamSubscriber) : base(eventStreamSubscriber, 1)
    {
        // The sub-aggregator instances are not kept in fields here; the handlers they register on
        // the dispatcher reference them.
        new ClockStateAggregator(this).RegisterEvents();
        new MatchStateAggregator(this).RegisterEvents();
        new PeriodStateAggregator(this).RegisterEvents();
    }

    public GameStateValue GetAggregatedValue(string fixtureId)
    {
        return GetOrCreateAggregatedValue(fixtureId);
    }

    protected override GameStateValue CreateAggregatedValue(string fixtureId)
    {
        return new GameStateValue(fixtureId);
    }

    protected override void AfterRebootstrap(string fixtureId, GameStateValue aggregatedValue)
    {
    }

    /// <summary>
    /// Internal, so only code in this assembly can raise it. The event is raised synchronously with
    /// this aggregator as sender and does nothing when no one has subscribed.
    /// </summary>
    internal void RaiseMatchStateChanged(string fixtureId, Guid correlationId, MatchStateDto matchState)
    {
        var eventArgs = new MatchStateChangedEventArgs
        {
            FixtureId = fixtureId,
            MatchState = matchState,
            CorrelationId = correlationId
        };
        OnMatchStateChanged?.Invoke(this, eventArgs);
    }
}
