/*
 * Registers the scoreboard controller as a single instance under all its interfaces, and the
 * scoreboard read-model aggregator with one instance per lifetime scope.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Scoreboard;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class ScoreboardRegistrationModule : Module
    {
        private readonly EnvironmentConfig configuration;

        public ScoreboardRegistrationModule(EnvironmentConfig configuration)
        {
            this.configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateScoreboardController)
                .AsImplementedInterfaces()
                .SingleInstance();
            builder.RegisterType<ScoreboardReadModelAggregator>()
                .AsAggregator();
            base.Load(builder);
        }

        private IScoreboardController CreateScoreboardController(IComponentContext context)
        {
            return new ScoreboardController($"http://localhost:{configuration.GetWebHostPort()}");
        }
    }
}
