/*
 * Resolves the yard line where a penalty is enforced, working only from a penalty enforcement
 * context.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IEnforcementSpotResolver
    {
        YardLine GetEnforcementYardLine(PenaltyEnforcementContext enforcementContext);
    }
}
