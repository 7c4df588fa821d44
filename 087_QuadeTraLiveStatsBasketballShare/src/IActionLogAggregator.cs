/*
 * Declares an aggregator contract that exposes a dispatcher, one event for match-state changes,
 * four action events for added-after, updated, moved and deleted, and a per-fixture action-log
 * lookup.
 */
using System;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.StateChangeNotifications;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators;

public interface IActionLogAggregator
{
    Dispatcher EventDispatcher { get; }
    event EventHandler<MatchStateChangedEventArgs> OnMatchStateChanged;
    event EventHandler<ActionAddedAfterEventArgs> ActionAddedAfter;
    event EventHandler<ActionUpdatedEventArgs> ActionUpdated;
    event EventHandler<ActionMovedEventArgs> ActionMoved;
    event EventHandler<ActionDeletedEventArgs> ActionDeleted;
    /// <summary>
    /// The log is looked up by fixture id, and the contract sets no rule for null or unseen ids.
    /// </summary>
    ActionLogValue GetOrCreateActionLogValue(string fixtureId);
}
