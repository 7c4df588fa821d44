/*
 * Registers the box score services with Autofac. BoxScoreService is set up to use the Fiba
 * plus-minus calculation, and StatisticsService serves IStatisticsService.
 */
using Autofac;

using QuadeTra.LiveStats.Basketball.BoxScore;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.DependencyRegistrations
{
    /// <summary>
    /// Dependency registration module for BoxScore.
    /// </summary>
    public class BoxScoreRegistrationModule : Module
    {
        /// <summary>
        /// The load.
        /// </summary>
        /// <param name="builder">The builder.</param>
        protected override void Load(ContainerBuilder builder)
        {
            // The TypedParameter supplies PlusMinusCalculationType.Fiba to any BoxScoreService
            // constructor parameter of that type when the container builds it.
            builder
                .RegisterType<BoxScoreService>()
                .WithParameter(new TypedParameter(typeof(PlusMinusCalculationType), PlusMinusCalculationType.Fiba))
                .AsAggregator();

            // One StatisticsService is shared within each lifetime scope, so components resolved
            // in the same scope see the same instance.
            builder
                .RegisterType<StatisticsService>()
                .As<IStatisticsService>()
                .InstancePerLifetimeScope();

            base.Load(builder);
        }
    }
}
