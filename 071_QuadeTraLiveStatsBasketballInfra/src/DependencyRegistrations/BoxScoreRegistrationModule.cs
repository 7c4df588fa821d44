/*
 * Registers the box-score services with Autofac. BoxScoreService is an aggregator built with the
 * league's plus-minus calculation type, and StatisticsService is registered as IStatisticsService,
 * with one instance per lifetime scope.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.BoxScore;
using QuadeTra.LiveStats.Basketball.BoxScore.Services;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.DependencyRegistrations
{
    public class BoxScoreRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The typed parameter fills any constructor argument of type PlusMinusCalculationType
            // with PlusMinusCalculationType.Altavan.
            builder.RegisterType<BoxScoreService>()
                .WithParameter(new TypedParameter(typeof(PlusMinusCalculationType), PlusMinusCalculationType.Altavan))
                .AsAggregator<BoxScoreService>();

            builder.RegisterType<StatisticsService>()
                .As<IStatisticsService>()
                .InstancePerLifetimeScope();

            base.Load(builder);
        }
    }
}
