/*
 * Puts the environment object given to the constructor into the container as a ready-made
 * instance, so every resolve of LiveStatsEnvironment returns that same object.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class LiveStatsEnvironmentRegistrationModule : Module
    {
        private readonly LiveStatsEnvironment environment;

        public LiveStatsEnvironmentRegistrationModule(LiveStatsEnvironment environment)
        {
            this.environment = environment;
        }
        
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterInstance(environment).As<LiveStatsEnvironment>();

            base.Load(builder);
        }
    }
}
