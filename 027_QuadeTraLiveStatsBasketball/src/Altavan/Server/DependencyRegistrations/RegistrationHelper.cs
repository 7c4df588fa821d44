/*
 * Groups the ALTAVAN server's Autofac module registrations into three static calls, which
 * Bootstrapper.ConfigureContainer makes in turn after the port is set.
 */
namespace QuadeTra.LiveStats.Basketball.Altavan.Server.DependencyRegistrations
{
    using Autofac;
    using Configuration;
    using Basketball.Server;
    using Infrastructure;
    using Infrastructure.ALTAVAN.DependencyRegistrations;

    public static class RegistrationHelper
    {
        /// <summary>
        /// Adds six modules. Four of them are built from environment.Configuration, so they see
        /// whatever web host port was written to it before this call.
        /// </summary>
        public static void RegisterApplicationSpecificModules(
            ContainerBuilder builder,
            Startup startModel,
            LiveStatsEnvironment environment,
            string profileFolderPath)
        {
            builder.RegisterModule(new InfrastructureRegistrationModule(environment.Configuration));
            // The hubs module is the only one here that also receives the startup model.
            builder.RegisterModule(new HubsRegistrationModule(environment.Configuration, startModel));
            builder.RegisterModule(new BoxScoreRegistrationModule());
            builder.RegisterModule(new LocalStorageRegistrationModule(environment.Configuration));
            // Data transfer is given the profile folder path instead of the configuration.
            builder.RegisterModule(new DataTransferRegistrationModule(profileFolderPath));
            builder.RegisterModule(new VariousServicesRegistrationModule());
        }

        /// <summary>
        /// The auto-updater needs both the application metadata and the whole environment, not only
        /// its configuration.
        /// </summary>
        public static void RegisterAutoUpdater
            (ContainerBuilder builder, IBasketballApplicationMetadata basketballApplicationMetadata, LiveStatsEnvironment environment) =>
                builder.RegisterModule(new AutoUpdaterRegistrationModule(basketballApplicationMetadata, environment));

        public static void RegisterScoreboard(ContainerBuilder builder, LiveStatsEnvironment environment) =>
            builder.RegisterModule(new ScoreboardRegistrationModule(environment.Configuration));
    }
}
