/*
 * Puts the already built environment into the container, so components can take the environment,
 * its configuration or its application metadata as constructor dependencies. All three are
 * provided instances and are shared by every resolve.
 */
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations
{
    [ExcludeFromCodeCoverage]
    public class LiveStatsEnvironmentRegistrationModule : Module
    {
        private readonly LiveStatsEnvironment _environment;

        public LiveStatsEnvironmentRegistrationModule(LiveStatsEnvironment environment)
        {
            _environment = environment;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterInstance(_environment)
                   .As<LiveStatsEnvironment>();
            builder.RegisterInstance(_environment.Configuration)
                   .As<EnvironmentConfiguration>();
            // The metadata can be resolved only through the interfaces it implements, not as its
            // concrete type.
            builder.RegisterInstance(_environment.ApplicationMetadata)
                   .AsImplementedInterfaces();

            base.Load(builder);
        }
    }
}
