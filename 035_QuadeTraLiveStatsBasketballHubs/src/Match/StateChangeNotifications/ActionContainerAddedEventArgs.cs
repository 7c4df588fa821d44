/*
 * Event data for a container added to a fixture, carrying only what ActionContainerEventArgs
 * holds: container, correlation id and fixture id.
 */
using System;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class ActionContainerAddedEventArgs : ActionContainerEventArgs
{
    public ActionContainerAddedEventArgs(Guid correlationId, string fixtureId, ActionContainerViewModel actionContainer)
        : base(correlationId, fixtureId, actionContainer)
    {
    }
}
