/*
 * Event data for a container inserted into a fixture. It adds the RelativePosition at which the
 * container was placed to the base container, correlation id and fixture id.
 */
using System;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class ActionContainerInsertedEventArgs : ActionContainerEventArgs
{
    public RelativePosition Position { get; }

    public ActionContainerInsertedEventArgs(
        Guid correlationId,
        string fixtureId,
        ActionContainerViewModel actionContainer,
        RelativePosition position)
        : base(correlationId, fixtureId, actionContainer)
    {
        Position = position;
    }
}
