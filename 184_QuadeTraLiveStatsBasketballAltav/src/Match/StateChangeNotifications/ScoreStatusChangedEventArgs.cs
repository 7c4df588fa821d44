/*
 * Notification that the score status changed, carrying the new status together with the
 * correlation and fixture ids.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class ScoreStatusChangedEventArgs : MatchChangedEventArgs
    {
        public ScoreStatusDto Status { get; }

        public ScoreStatusChangedEventArgs(Guid correlationId, string fixtureId, ScoreStatusDto status)
            : base(correlationId, fixtureId)
        {
            Status = status;
        }
    }
}
