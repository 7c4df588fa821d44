/*
 * Event data carrying an AndOneSituationModel for a fixture, along with the shared correlation and
 * fixture ids.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class AndOneSituationChangedEventArgs : MatchChangedEventArgs
{
    public AndOneSituationModel Model { get; }

    public AndOneSituationChangedEventArgs(Guid correlationId, string fixtureId, AndOneSituationModel model)
        : base(correlationId, fixtureId)
    {
        Model = model;
    }
}
