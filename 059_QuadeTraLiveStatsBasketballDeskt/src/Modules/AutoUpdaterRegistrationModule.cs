/*
 * Picks the update service address that the auto-updater client is built with. It starts from the
 * normal base URL in the inherited Configuration. It switches to the internal URL only when all of
 * these hold: the internal-URL feature flag is on, the environment type is Test, and the active
 * license is non-personal and allows internal environment auto-update. The license is resolved
 * from the container when this method runs.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration.FeatureConfigurations;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Modules;
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Extensions;
using QuadeTra.LiveStats.Licensing.Services;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules
{
    [ExcludeFromCodeCoverage]
    internal sealed class AutoUpdaterRegistrationModule : DesktopBase.Modules.AutoUpdaterRegistrationModule
    {
        private readonly LiveStatsEnvironmentBase _environment;
        private readonly FeatureConfiguration _featureConfiguration;

        public AutoUpdaterRegistrationModule(LiveStatsEnvironmentBase environment,
            FeatureConfiguration featureConfiguration)
            : base(environment)
        {
            _environment = environment;
            _featureConfiguration = featureConfiguration;
        }

        protected override AutoUpdaterService CreateAutoUpdaterService(IComponentContext context)
        {
            var autoUpdateUrl = Configuration.AutoUpdaterServiceBaseUrl;
            // Both flag and environment are checked first, so the license provider is resolved
            // only in that case. Outside Test the normal URL is used whatever the license says.
            var internalFeatureEnabled = _featureConfiguration.InternalAutoUpdaterUrlEnabled && _environment.Details.Type == EnvironmentType.Test;

            if (internalFeatureEnabled)
            {
                var activeLicenseProvider = context.Resolve<IActiveLicenseProvider>();
                var license = activeLicenseProvider.GetActiveLicense();
                // A null license or a personal one keeps the normal URL. So does a non-personal
                // license that lacks the AllowInternalEnvironmentAutoUpdate option.
                var licenseIsInternal = license != null && !license.IsPersonal && license.Allow(LicenseOptionName.AllowInternalEnvironmentAutoUpdate);

                if (licenseIsInternal)
                {
                    autoUpdateUrl = Configuration.AutoUpdaterInternalServiceBaseUrl;
                }
            }

            // The bootstrapper URL is the same in both cases; only the service base URL varies.
            return new AutoUpdaterService(autoUpdateUrl, Configuration.AutoUpdaterBootstrapperUrl);
        }
    }
}
