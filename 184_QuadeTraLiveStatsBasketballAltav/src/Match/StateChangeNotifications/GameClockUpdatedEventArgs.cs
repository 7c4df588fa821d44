/*
 * Notification that the game clock changed, carrying the new game time together with the
 * correlation and fixture ids.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class GameClockUpdatedEventArgs : MatchChangedEventArgs
    {
        public GameTimeViewModel Clock { get; }

        public GameClockUpdatedEventArgs(Guid correlationId, string fixtureId, GameTimeViewModel clock)
            : base(correlationId, fixtureId)
        {
            Clock = clock;
        }

    }
}
