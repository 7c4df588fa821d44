/*
 * Registers the play-by-play service through AsAggregator, so it resolves as itself and as each of
 * its interfaces, with one instance per lifetime scope.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.PlayByPlay;
using QuadeTra.LiveStats.Utils;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class PlayByPlayRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<PlayByPlayService>().AsAggregator();

            base.Load(builder);
        }
    }
}
