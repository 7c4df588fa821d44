/*
 * Lists ids of a team's participating players; here teamId comes before fixtureId.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IParticipationService
    {
        long[] GetParticipatedPlayers(TeamId teamId, string fixtureId);
    }
}
