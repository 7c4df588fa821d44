/*
 * Notification that the match state changed, carrying the new state together with the correlation
 * and fixture ids.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class MatchStateChangedEventArgs : MatchChangedEventArgs
    {
        public MatchStateDto State { get; }

        public MatchStateChangedEventArgs(Guid correlationId, string fixtureId, MatchStateDto state)
            : base(correlationId, fixtureId)
        {
            State = state;
        }
    }
}
