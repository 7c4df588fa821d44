/*
 * Request to pick the player for a rebound by the given team. It derives directly from EventArgs,
 * so it carries its own correlation and fixture ids.
 */
#region Using Directives

using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

#endregion

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.StateChangeNotifications
{
    public class ReboundPlayerRequestEventArgs : EventArgs
    {
        public Guid CorrelationId { get; }
        public string FixtureId { get; }
        public TeamIdDto ReboundTeam { get; }

        public ReboundPlayerRequestEventArgs(Guid correlationId, string fixtureId, TeamIdDto reboundTeam)
        {
            CorrelationId = correlationId;
            FixtureId = fixtureId;
            ReboundTeam = reboundTeam;
        }
    }
}
