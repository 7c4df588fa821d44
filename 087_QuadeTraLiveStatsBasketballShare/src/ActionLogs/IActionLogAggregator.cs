/*
 * Declares events for bootstrapping and for actions added after, updated, moved or deleted, plus a
 * per-fixture getter for the action log value.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;

public interface IActionLogAggregator
{
    event EventHandler<BootstrapEventArgs> BootstrappingStarted;
    event EventHandler<ActionAddedAfterEventArgs> ActionAddedAfter;
    event EventHandler<ActionUpdatedEventArgs> ActionUpdated;
    event EventHandler<ActionMovedEventArgs> ActionMoved;
    event EventHandler<ActionDeletedEventArgs> ActionDeleted;

    ActionLogValue GetOrCreateActionLogValue(string fixtureId);
}
