/*
 * Notification that the spectator count changed, carrying the new count together with the
 * correlation and fixture ids.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class MatchSpectatorsCountChangedEventArgs : MatchChangedEventArgs
    {
        public int SpectatorsCount { get; }

        public MatchSpectatorsCountChangedEventArgs(Guid correlationId, string fixtureId, int spectatorsCount)
            : base(correlationId, fixtureId)
        {
            SpectatorsCount = spectatorsCount;
        }
    }
}
