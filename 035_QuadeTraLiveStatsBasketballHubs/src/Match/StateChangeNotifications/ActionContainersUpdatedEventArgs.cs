/*
 * Event data for several containers updated at once; the array is stored by reference, so later
 * changes to it show through the event.
 */
using System;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class ActionContainersUpdatedEventArgs : MatchChangedEventArgs
{
    public ActionContainerViewModel[] ActionContainers { get; }

    public ActionContainersUpdatedEventArgs(Guid correlationId, string fixtureId, ActionContainerViewModel[] actionContainers)
        : base(correlationId, fixtureId)
    {
        ActionContainers = actionContainers;
    }
}
