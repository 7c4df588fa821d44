/*
 * Notification carrying the new and-one situation model for a fixture, together with the
 * correlation id.
 */
#region Using Directives

using System;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class AndOneSituationChangedEventArgs : MatchChangedEventArgs
    {
        public AndOneSituationModel Model { get; }

        public AndOneSituationChangedEventArgs(Guid correlationId, string fixtureId, AndOneSituationModel model)
            : base(correlationId, fixtureId)
        {
            Model = model;
        }
    }
}
