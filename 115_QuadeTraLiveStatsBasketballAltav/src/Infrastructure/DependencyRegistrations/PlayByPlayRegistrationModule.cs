/*
 * Adds the play-by-play read-model aggregator to the container as itself and its interfaces, with
 * one shared instance per lifetime scope.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class PlayByPlayRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<PlayByPlayReadModelAggregator>()
                .AsAggregator();
            base.Load(builder);
        }
    }
}
