/*
 * Gives a nullable player id for a team's last kickoff kicker in a fixture.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IDefaultPlayersService
    {
        long? GetLastKickoffKicker(string fixtureId, TeamId teamId);
    }
}
