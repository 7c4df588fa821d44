/*
 * Carries a changed set of match configurations, with the correlation and fixture ids handled by
 * the base event arguments.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications
{
    public class MatchConfigurationsUpdatedArgs : MatchChangedEventArgs
    {
        public MatchConfigurationsUpdatedArgs(Guid correlationId, string fixtureId, MatchConfigurations model) : base(correlationId, fixtureId)
        {
            Model = model;
        }

        public MatchConfigurations Model { get;  }
    }
}
