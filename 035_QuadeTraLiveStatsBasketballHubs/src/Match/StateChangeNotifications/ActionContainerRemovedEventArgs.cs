/*
 * Event data for a container removed from a fixture; the container object is carried so handlers
 * know which one went.
 */
using System;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class ActionContainerRemovedEventArgs : ActionContainerEventArgs
{
    public ActionContainerRemovedEventArgs(Guid correlationId, string fixtureId, ActionContainerViewModel actionContainer)
        : base(correlationId, fixtureId, actionContainer)
    {
    }
}
