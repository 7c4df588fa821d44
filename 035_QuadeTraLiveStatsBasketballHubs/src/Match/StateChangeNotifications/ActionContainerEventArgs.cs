/*
 * Base event data pairing a correlation id and fixture id with one action container, shared by the
 * add, insert, remove, reposition and update events.
 */
using System;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class ActionContainerEventArgs : MatchChangedEventArgs
{
    public ActionContainerViewModel ActionContainer { get; }

    protected ActionContainerEventArgs(Guid correlationId, string fixtureId, ActionContainerViewModel actionContainer)
        : base(correlationId, fixtureId)
    {
        ActionContainer = actionContainer;
    }
}
