/*
 * Shot-marker event data that derives straight from EventArgs, not MatchChangedEventArgs. It
 * therefore repeats the correlation and fixture ids, and handlers typed to the shared base do not
 * receive it.
 */
using System;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class CurentPeriodShotMarkersUpdatedEventArgs : EventArgs
{
    public Guid CorrelationId { get; }
    public string FixtureId { get; }
    public ShotMarkerViewModel[] Markers { get; }

    public CurentPeriodShotMarkersUpdatedEventArgs(
        Guid correlationId,
        string fixtureId,
        ShotMarkerViewModel[] markers)
    {
        CorrelationId = correlationId;
        FixtureId = fixtureId;
        Markers = markers;
    }
}
