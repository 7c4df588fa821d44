/*
 * Registers the scoreboard controller and the scoreboard read-model aggregator for the ALTAVAN
 * server. The controller supplied here is an EmptyScoreboardController.
 */
namespace QuadeTra.LiveStats.Basketball.Altavan.Server.DependencyRegistrations
{
    using Autofac;
    using Configuration;
    using Basketball.Server;
    using Hubs.Scoreboard;
    using Infrastructure.DependencyRegistrations;

    public class ScoreboardRegistrationModule : Module
    {
        public ScoreboardRegistrationModule(EnvironmentConfiguration configuration)
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            // A single controller is created per container and exposed under every interface it
            // implements, so all consumers share it.
            builder
                .Register(CreateScoreboardController)
                .AsImplementedInterfaces()
                .SingleInstance();

            builder
                .RegisterType<ScoreboardReadModelAggregator>()
                .AsAggregator<ScoreboardReadModelAggregator>();

            // Calls the base Load after the module's own registrations.
            base.Load(builder);
        }

        private static IScoreboardController CreateScoreboardController(IComponentContext context) =>
            new EmptyScoreboardController();
    }
}
