/*
 * Adds the volleyball back end's infrastructure modules to an Autofac container builder in a fixed
 * sequence. Each module gets what it needs: the environment, its configuration, or the profile
 * folder path. In Autofac the last registration of a service becomes its default, so reordering
 * these calls can change which implementation is resolved.
 */
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.Extensions
{
    /// <summary>
    /// Registers the infrastructure modules of the volleyball desktop back end. The reporting module
    /// is left to the application, which supplies the Razor template compiler.
    /// </summary>
    public static class ContainerBuilderExtensions
    {
        /// <summary>
        /// The environment must not be null, because its Configuration property is read for several
        /// modules.
        /// </summary>
        public static void RegisterInfrastructureModules(this ContainerBuilder builder, LiveStatsEnvironment environment, string profileFolderPath)
        {
            // The environment module comes first, ahead of the modules built from its
            // configuration.
            builder.RegisterModule(new LiveStatsEnvironmentRegistrationModule(environment));
            builder.RegisterModule(new ConfigurationRegistrationModule(profileFolderPath, environment.Configuration));
            builder.RegisterModule(new InfrastructureRegistrationModule(environment));
            builder.RegisterModule(new CommandHandlerRegistrationModule());
            builder.RegisterModule(new EventStreamSubscribersRegistrationModule());
            builder.RegisterModule(new AggregatorsRegistrationModule());
            builder.RegisterModule(new StatsEngineRegistrationModule(environment.Configuration));
            builder.RegisterModule(new RemoteDataStoreRegistrationModule(environment.Configuration));
            builder.RegisterModule(new LicenseRegistrationModule(environment));
            builder.RegisterModule(new UiHandlerRegistrationModule());
        }
    }
}
