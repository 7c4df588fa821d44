/*
 * Registers the play-by-play service as an aggregator, one instance per lifetime scope.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.PlayByPlay;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    internal class PlayByPlayRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<PlayByPlayService>().AsAggregator();
            
            base.Load(builder);
        }
    }
}
