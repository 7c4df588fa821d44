/*
 * Registers the box score read model aggregator type with Autofac, through AsAggregator, when the
 * container loads this module.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.BoxScore;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations;

public class BoxScoreRegistrationModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<BoxScoreReadModelAggregator>().AsAggregator();
        base.Load(builder);
    }
}
