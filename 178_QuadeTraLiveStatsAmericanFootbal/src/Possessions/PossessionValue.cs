/*
 * Holds one fixture's aggregated possession: the team holding the ball, or null, which is also its
 * value until SetPossession is first called.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.Aggregation;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Possessions
{
    public class PossessionValue : AggregatedValueBase
    {
        public TeamId? TeamId { get; private set; }

        public PossessionValue(string fixtureId)
        {
            FixtureId = fixtureId;
        }

        public void SetPossession(TeamId? teamId)
        {
            TeamId = teamId;
        }
    }
}
