/*
 * Notification that the match's scheduled date changed, carrying the new date together with the
 * correlation and fixture ids.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class MatchSheduledDateChangedEventArgs : MatchChangedEventArgs
    {
        public DateTime ScheduledDate { get; }

        public MatchSheduledDateChangedEventArgs(Guid correlationId, string fixtureId, DateTime scheduledDate)
            : base(correlationId, fixtureId)
        {
            ScheduledDate = scheduledDate;
        }
    }
}
