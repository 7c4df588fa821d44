/*
 * Adds the score and players-on-court read-model aggregators to the container, each resolvable as
 * itself or through its interfaces and shared within a lifetime scope.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Altavel.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class SupportAggregatorsRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ScoreReadModelAggregator>()
                .AsAggregator();

            builder.RegisterType<PlayersOnCourtReadModelAggregator>()
                .AsAggregator();

            base.Load(builder);
        }
    }
}
