/*
 * Notification carrying the current period's shot markers. It does not derive from
 * MatchChangedEventArgs, so it holds its own correlation and fixture ids.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class CurentPeriodShotMarkersUpdatedEventArgs : EventArgs
    {
        public Guid CorrelationId { get; }
        public string FixtureId { get; }
        public ShotMarkerViewModel[] Markers { get; }

        public CurentPeriodShotMarkersUpdatedEventArgs(Guid correlationId, string fixtureId, ShotMarkerViewModel[] markers)
        {
            CorrelationId = correlationId;
            FixtureId = fixtureId;
            Markers = markers;
        }
    }
}
