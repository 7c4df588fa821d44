/*
 * Supplies an auto-updater registration module that overrides how the base module creates its
 * AutoUpdaterService, building it from the configuration's internal service base URL and
 * bootstrapper URL.
 */
using QuadeTra.LiveStats.Configuration.Application;
using Autofac;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class TestingAutoUpdaterRegistrationModule : AutoUpdaterRegistrationModule
    {
        public TestingAutoUpdaterRegistrationModule(IApplicationMetadata applicationMetadata, LiveStatsEnvironment environment) : base(applicationMetadata, environment)
        {
        }

        protected override AutoUpdaterService CreateAutoUpdaterService(IComponentContext context)
        {
            // The cast requires Configuration to be an EnvironmentConfigurationBase; any other
            // runtime type throws InvalidCastException when the service is created.
            return new AutoUpdaterService(Configuration.AutoUpdaterInternalServiceBaseUrl, ((EnvironmentConfigurationBase)Configuration).AutoUpdaterBootstrapperUrl);
        }
    }
}
