/*
 * Event data naming the team for a rebound player request; like the shot-marker event, it derives
 * directly from EventArgs and repeats correlation and fixture ids.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.StateChangeNotifications;

public class ReboundPlayerRequestEventArgs : EventArgs
{
    public Guid CorrelationId { get; }
    public string FixtureId { get; }
    public TeamIdDto ReboundTeam { get; }

    public ReboundPlayerRequestEventArgs(
        Guid correlationId,
        string fixtureId,
        TeamIdDto reboundTeam)
    {
        CorrelationId = correlationId;
        FixtureId = fixtureId;
        ReboundTeam = reboundTeam;
    }
}
