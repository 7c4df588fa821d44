/*
 * Declares one synchronous call that passes an updated TeamSideViewModel for a fixture, together
 * with a Guid correlation id.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

public interface IMatchClientNotifier
{
    void NotifyTeamSideUpdated(string fixtureId, Guid correlationId, TeamSideViewModel teamSideViewModel);
}
