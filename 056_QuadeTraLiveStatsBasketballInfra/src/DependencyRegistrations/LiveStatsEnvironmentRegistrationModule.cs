/*
 * Registers one pre-built LiveStatsEnvironment instance in the container, so it can be resolved
 * both as the concrete type and as the shared ILiveStatsEnvironment interface.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations
{
    public class LiveStatsEnvironmentRegistrationModule : Module
    {
        private readonly LiveStatsEnvironment _environment;

        public LiveStatsEnvironmentRegistrationModule(LiveStatsEnvironment environment)
        {
            _environment = environment;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // One object serves both service types. The container does not create it, so it is
            // registered as an existing instance.
            builder.RegisterInstance(_environment).As<LiveStatsEnvironment>().As<QuadeTra.LiveStats.Configuration.Environments.ILiveStatsEnvironment>();

            base.Load(builder);
        }
    }
}
