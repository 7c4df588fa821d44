/*
 * Groups the ALTAVEL module registrations that the Bootstrapper makes: each method adds one or
 * more Autofac modules to the builder. It feeds them the environment's configuration, the startup
 * model, the profile folder or the metadata as each one needs.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.Server;
using QuadeTra.LiveStats.Basketball.Infrastructure;

namespace QuadeTra.LiveStats.Basketball.Altavel.Server.DependencyRegistrations
{
    public static class RegistrationHelper
    {
        public static void RegisterApplicationSpecificModules(ContainerBuilder builder, Startup startModel, LiveStatsEnvironment environment, string profileFolderPath)
        {
            // The infrastructure, hubs, box score and data transfer modules come from the ALTAVEL
            // infrastructure namespace; of these, only the hubs module also receives the startup
            // model.
            builder.RegisterModule(new Infrastructure.ALTAVEL.DependencyRegistrations.InfrastructureRegistrationModule(environment.Configuration));
            builder.RegisterModule(new Infrastructure.ALTAVEL.DependencyRegistrations.HubsRegistrationModule(environment.Configuration, startModel));
            builder.RegisterModule(new Infrastructure.ALTAVEL.DependencyRegistrations.BoxScoreRegistrationModule());
            // The unqualified DependencyRegistrations prefix resolves to this project's
            // LocalStorageRegistrationModule, which supplies the ALTAVEL EULA text.
            builder.RegisterModule(new DependencyRegistrations.LocalStorageRegistrationModule(environment.Configuration));
            builder.RegisterModule(new Infrastructure.ALTAVEL.DependencyRegistrations.DataTransferRegistrationModule(profileFolderPath));
            builder.RegisterModule(new VariousServicesRegistrationModule());
        }

        public static void RegisterAutoUpdater(
            ContainerBuilder builder,
            IBasketballApplicationMetadata basketballApplicationMetadata,
            LiveStatsEnvironment environment)
        {
            builder.RegisterModule(new AutoUpdaterRegistrationModule(basketballApplicationMetadata, environment));
        }

        public static void RegisterScoreboard(ContainerBuilder builder, LiveStatsEnvironment environment)
        {
            // The scoreboard module receives the configuration, but its constructor does not keep
            // it.
            builder.RegisterModule(new ScoreboardRegistrationModule(environment.Configuration));
        }
    }
}
