/*
 * Registers the licensing services. The license settings are built from the environment's sport,
 * league and application type. An active license provider is wired over the stored license
 * repository, local games, license data and a default license. Subclasses can replace the default
 * license provider and the license config through the two virtual factory methods.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Extensions;
using QuadeTra.LiveStats.Licensing.Models;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.Licensing.Settings;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    /// <summary>
    /// Derives from EnvironmentRegistrationModule, which supplies the Environment, Configuration
    /// and Metadata members used below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class LicensingRegistrationModule : EnvironmentRegistrationModule
    {
        public LicensingRegistrationModule(ILiveStatsEnvironment environment)
        : base(environment)
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Licensing
            builder.Register(CreateActiveLicenseProvider)
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.Register(CreateDefaultLicenseProvider)
                    .AsImplementedInterfaces()
                    .SingleInstance();

            builder.Register(CreateLicenseSettings)
                    .AsImplementedInterfaces()
                    .SingleInstance();

            // The license data provider and the license data service are not singletons, so a new
            // one is created on each resolve.
            builder.RegisterType<LicenseDataProvider>()
                    .AsImplementedInterfaces();

            builder.RegisterType<LicenseDataService>()
                    .AsImplementedInterfaces();

            base.Load(builder);
        }

        /// <summary>
        /// Virtual so a subclass can supply a different default license; this version returns a
        /// plain DefaultLicenseProvider.
        /// </summary>
        protected virtual IDefaultLicenseProvider CreateDefaultLicenseProvider(IComponentContext componentContext)
        {
            return new DefaultLicenseProvider();
        }

        /// <summary>
        /// Calls CreateLicenseConfig directly instead of resolving it, so an override of that
        /// method decides the config, and only this provider receives it.
        /// </summary>
        private IActiveLicenseProvider CreateActiveLicenseProvider(IComponentContext context)
        {
            return new ActiveLicenseProvider(CreateLicenseConfig(context),
                                              context.Resolve<LocalStorage.License.ILicenseRepository>(),
                                              context.Resolve<IDefaultLicenseProvider>(),
                                              context.Resolve<LocalStorage.LocalGames.ILocalGameRepository>(),
                                              context.Resolve<ILicenseDataProvider>());
        }

        /// <summary>
        /// The default config is constructed with false; a subclass overrides this method to pass a
        /// different config.
        /// </summary>
        protected virtual IOptions<LicenseConfig> CreateLicenseConfig(IComponentContext context)
        {
            return Options.Create(new LicenseConfig(false));
        }

        private IOptions<LicenseSettings> CreateLicenseSettings(IComponentContext context)
        {
            // Settings are built once, because the registration is a singleton, and they are
            // exposed as IOptions<LicenseSettings> through the interfaces of the Options wrapper.
            var licenseSettings = new LicenseSettings
            {
                SportId = Configuration.SportId,
                League = Environment.GetLeague(),
                ApplicationId = Metadata.ApplicationType.Id()
            };

            return Options.Create(licenseSettings);
        }
    }
}
