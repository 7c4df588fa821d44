/*
 * Adds the box score read-model aggregator to the container as itself and its interfaces, with one
 * instance per lifetime scope.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class BoxScoreRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<BoxScoreReadModelAggregator>()
                .AsAggregator();
            base.Load(builder);
        }
    }
}
