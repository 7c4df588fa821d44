/*
 * Event data for a container moved within a fixture. It carries the container plus a previous and
 * a next container id, stored as plain ints with no check that either exists.
 */
using System;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class ActionContainerRepositionedEventArgs : ActionContainerEventArgs
{
    public int PreviousContainerId { get; }

    public int NextContainerId { get; }

    public ActionContainerRepositionedEventArgs(
        Guid correlationId,
        string fixtureId,
        ActionContainerViewModel actionContainer,
        int previousContainerId,
        int nextContainerId)
        : base(correlationId, fixtureId, actionContainer)
    {
        PreviousContainerId = previousContainerId;
        NextContainerId = nextContainerId;
    }
}
