/*
 * Base for match notifications: each instance carries a correlation id and a fixture id, and the
 * protected constructor means only subclasses create them.
 */
#region Using Directives

using System;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class MatchChangedEventArgs : EventArgs
    {
        public Guid CorrelationId { get; }

        public string FixtureId { get; }

        protected MatchChangedEventArgs(Guid correlationId, string fixtureId)
        {
            CorrelationId = correlationId;
            FixtureId = fixtureId;
        }
    }
}
