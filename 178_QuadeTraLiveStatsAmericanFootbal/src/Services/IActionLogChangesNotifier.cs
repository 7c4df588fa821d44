/*
 * Exposes events that report changes to the action log: actions added, updated or deleted, several
 * actions updated at once, plays added, updated or deleted, and play sandbox updates or cancelled
 * sandbox operations.
 */
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IActionLogChangesNotifier
    {
        event EventHandler<GameActionAddedEventArgs> ActionAddedAfter;
        event EventHandler<ActionLogChangedEventArgs> ActionUpdated;
        event EventHandler<ActionLogChangedEventArgs> ActionDeleted;
        /// <summary>
        /// ActionsUpdated carries a plural event-args type, unlike the single-change ActionUpdated.
        /// </summary>
        event EventHandler<GameActionsUpdatedEventArgs> ActionsUpdated;
        event EventHandler<PlayAddedEventArgs> PlayAddedAfter;
        event EventHandler<PlayChangedEventArgs> PlayUpdated;
        event EventHandler<PlayDeletedEventArgs> PlayDeleted;
        event EventHandler<PlaySandboxChangedEventArgs> PlaySandboxUpdated;
        event EventHandler<PlaySandboxOperationCancelledEventArgs> PlaySandboxOperationCancelled;
    }
}
