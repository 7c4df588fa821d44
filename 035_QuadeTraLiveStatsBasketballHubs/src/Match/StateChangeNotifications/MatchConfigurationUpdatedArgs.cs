/*
 * Event data carrying a MatchConfigurationModel for a fixture, with the shared correlation and
 * fixture ids.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class MatchConfigurationUpdatedArgs : MatchChangedEventArgs
{
    public MatchConfigurationModel Model { get; }

    public MatchConfigurationUpdatedArgs(Guid correlationId, string fixtureId, MatchConfigurationModel model)
        : base(correlationId, fixtureId)
    {
        Model = model;
    }
}
