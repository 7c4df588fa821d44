/*
 * Registers one shared scoreboard controller, always an EmptyScoreboardController, under every
 * interface it implements, and adds ScoreboardReadModelAggregator through the AsAggregator
 * registration.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs.Scoreboard;
using QuadeTra.LiveStats.Basketball.Server;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;

namespace QuadeTra.LiveStats.Basketball.Altavel.Server.DependencyRegistrations
{
    public class ScoreboardRegistrationModule : Autofac.Module
    {
        /// <summary>
        /// The configuration argument is accepted but neither stored nor used.
        /// </summary>
        public ScoreboardRegistrationModule(EnvironmentConfiguration configuration)
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateScoreboardController)
                .AsImplementedInterfaces()
                .SingleInstance();

            builder.RegisterType<ScoreboardReadModelAggregator>().AsAggregator();

            base.Load(builder);
        }

        /// <summary>
        /// Ignores the component context; because of SingleInstance, the container calls this once.
        /// </summary>
        private static IScoreboardController CreateScoreboardController(IComponentContext context)
        {
            return new EmptyScoreboardController();
        }
    }
}
