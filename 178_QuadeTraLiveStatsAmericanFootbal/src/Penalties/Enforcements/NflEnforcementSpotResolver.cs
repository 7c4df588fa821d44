/*
 * Uses every enforcement-spot rule of EnforcementSpotResolverBase unchanged and adds only a public
 * constructor.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties.Enforcements
{
    public class NflEnforcementSpotResolver :
        EnforcementSpotResolverBase
    {
        public NflEnforcementSpotResolver() : base() { }
    }
}
