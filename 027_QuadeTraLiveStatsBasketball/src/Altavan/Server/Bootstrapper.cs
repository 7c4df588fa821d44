/*
 * Builds the ALTAVAN server's dependency container on top of the shared basketball bootstrapper.
 * The overrides supply the ALTAVAN environment factory and the default licence type.
 * ConfigureContainer first fixes the web host port, then adds the common, ALTAVAN-specific,
 * scoreboard and auto-updater registrations, in that order.
 */
namespace QuadeTra.LiveStats.Basketball.Altavan.Server
{
    using System;
    using Autofac;
    using Configuration;
    using DesktopBase.AspNet;
    using LiveStats.Configuration.Environments;
    using EnvironmentConfiguration = Basketball.Configuration.EnvironmentConfiguration;
    using Infrastructure.ALTAVAN;
    using Hubs.Licensing;
    using Basketball.Server;
    using Infrastructure;
    using Infrastructure.DependencyRegistrations;
    using LiveStatsEnvironment = Infrastructure.ALTAVAN.LiveStatsEnvironment;

    public class Bootstrapper : BasketballBootstrapperBase<LiveStatsEnvironment>
    {
        public Bootstrapper(
            IBasketballApplicationMetadata applicationMetadata,
            CommandLineOptionsBase<Startup> commandLineOptions,
            ILiveStatsEnvironmentSwitcher environmentSwitcher)
            : base(applicationMetadata, commandLineOptions, environmentSwitcher)
        {
        }

        /// <summary>
        /// Supplies the ALTAVAN factory so the base creates ALTAVAN environments.
        /// </summary>
        protected override LiveStatsEnvironmentFactoryBase<LiveStatsEnvironment, EnvironmentConfiguration> CreateEnvironmentFactory() =>
            new EnvironmentFactory();

        /// <summary>
        /// Later registrations of the same service become Autofac's default, so modules added after
        /// the common basketball set take precedence wherever they overlap with it.
        /// </summary>
        protected override void ConfigureContainer(ContainerBuilder builder, Startup model)
        {
            // A port given in the startup model wins; if it is null, the configured port is
            // written back unchanged. For example, WebHostPort 5000 sets 5000, while null keeps
            // the current value. This runs before the registrations below, which are handed
            // Environment.Configuration.
            Environment.Configuration.UseWebHostPortNumber(model.WebHostPort ?? Environment.Configuration.WebHostPortNumber);

            CommonBasketballRegistrations.ConfigureContainer(builder, Environment, ProfileFolderPath);
            DependencyRegistrations.RegistrationHelper.RegisterApplicationSpecificModules(builder, model, Environment, ProfileFolderPath);
            DependencyRegistrations.RegistrationHelper.RegisterScoreboard(builder, Environment);
            DependencyRegistrations.RegistrationHelper.RegisterAutoUpdater(builder, ApplicationMetadata, Environment);
        }

        /// <summary>
        /// Selects the ALTAVAN licence type used when no other licence applies.
        /// </summary>
        protected override DefaultLicenseType DefaultLicenseType => DefaultLicenseType.Altavan;
    }
}
