/*
 * Event data carrying a ContainerReorderInfoModel for a fixture, passed through unchanged with the
 * correlation and fixture ids.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class ContainersReorderRequestEventArgs : MatchChangedEventArgs
{
    public ContainerReorderInfoModel Model { get; }

    public ContainersReorderRequestEventArgs(Guid correlationId, string fixtureId, ContainerReorderInfoModel model)
        : base(correlationId, fixtureId)
    {
        Model = model;
    }
}
