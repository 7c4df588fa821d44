/*
 * Sealed event data for an updated container in a fixture, carrying the container with the
 * correlation and fixture ids.
 */
using System;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public sealed class ActionContainerUpdatedEventArgs : ActionContainerEventArgs
{
    public ActionContainerUpdatedEventArgs(Guid correlationId, string fixtureId, ActionContainerViewModel actionContainer)
        : base(correlationId, fixtureId, actionContainer)
    {
    }
}
