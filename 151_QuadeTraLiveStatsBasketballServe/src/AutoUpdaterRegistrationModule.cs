/*
 * Wires the server's auto-update services into an Autofac container, built from the application
 * metadata and the live-stats environment passed to the constructor. Load puts together one
 * ApplicationDetails value for ServerAutoUpdater and registers the runner bootstrapper,
 * downloader, process launcher, shutdown hook, release-notes service and UpdateHub.
 * CreateAutoUpdaterService picks the update server's base URL while it is being resolved. It may
 * read the active local license and ask the licensing client about it. UpdateHub gets the
 * IInAppAutoUpdater registered here, which is ServerAutoUpdater.
 */
using Autofac;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport.Update;
using QuadeTra.LiveStats.Configuration.Environments;
using System;
using System.IO;

namespace QuadeTra.LiveStats.Basketball.Server
{
    public class AutoUpdaterRegistrationModule : Module
    {
        private readonly IBasketballApplicationMetadata _basketballApplicationMetadata;
        private readonly LiveStatsEnvironment _environment;

        public AutoUpdaterRegistrationModule(
            IBasketballApplicationMetadata basketballApplicationMetadata,
            LiveStatsEnvironment environment)
        {
            _basketballApplicationMetadata = basketballApplicationMetadata;
            _environment = environment;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The fifth argument is only the directory part of the configured event store database
            // path. For example, "C:\Data\events.db" gives "C:\Data".
            var applicationDetails = new ApplicationDetails(
                _basketballApplicationMetadata.ApplicationId,
                _basketballApplicationMetadata.ApplicationDisplayName,
                _basketballApplicationMetadata.UpgradeCode,
                _basketballApplicationMetadata.VersionInfo.BuildVersion,
                Path.GetDirectoryName(_environment.Configuration.EventStoreDatabaseName))
            {
                ReleaseVersion = _basketballApplicationMetadata.VersionInfo.FullVersion
            };

            // AsImplementedInterfaces exposes this as IInAppAutoUpdater, which the UpdateHub
            // factory resolves. The container fills the other constructor arguments from the
            // registrations below.
            builder.RegisterType<ServerAutoUpdater>()
                .WithParameter("applicationDetails", applicationDetails)
                .AsImplementedInterfaces();

            // No lifetime is given, so Autofac's default of one instance per dependency applies
            // and the URL choice, with any license lookup, runs on each resolution.
            builder.Register(CreateAutoUpdaterService)
                .As<IAutoUpdaterService>();

            // Only the executable name is fixed here; the service and downloader are injected.
            builder.RegisterType<RunnerBootstrapper>()
                .WithParameter("runnerExecutableName", "QuadeTra.LiveStats.AutoUpdater.Windows.Runner.exe")
                .As<IRunnerBootstrapper>();

            builder.RegisterType<FileDownloader>()
                .As<IFileDownloader>();

            builder.RegisterType<AutoUpdaterProcessLauncher>()
                .As<IAutoUpdaterProcessLauncher>();

            builder.RegisterType<ApplicationShutdown>()
                .As<IApplicationShutdown>();

            builder.Register(CreateLambdaReleaseNotesService)
                .As<IReleaseNotesService>();

            // ExternallyOwned stops the container from disposing the hub.
            builder.Register(UpdateHub)
                .AsSelf()
                .ExternallyOwned();

            base.Load(builder);
        }

        private UpdateHub UpdateHub(IComponentContext context)
        {
            return new UpdateHub(
                context.Resolve<IBasketballApplicationMetadata>(),
                context.Resolve<IInAppAutoUpdater>(),
                context.Resolve<IReleaseNotesService>(),
                _environment,
                true);
        }

        private LambdaReleaseNotesService CreateLambdaReleaseNotesService(IComponentContext context)
        {
            return new LambdaReleaseNotesService(_environment.Configuration.ReleaseNotesServiceUrl);
        }

        /// <summary>
        /// Returns a service on the internal base URL only when four conditions all hold: the
        /// feature flag is on, the environment type is Test, an active non-personal license exists,
        /// and that license's options allow internal auto-update. In every other case it uses the
        /// normal base URL. The bootstrapper URL is the same either way.
        /// </summary>
        private AutoUpdaterService CreateAutoUpdaterService(IComponentContext context)
        {
            var autoUpdaterServiceBaseUrl = _environment.Configuration.AutoUpdaterServiceBaseUrl;
            if (!_environment.Configuration.FeatureConfiguration.InternalAutoUpdaterUrlEnabled ||
                _environment.Details.Type != EnvironmentType.Test)
            {
                return new AutoUpdaterService(autoUpdaterServiceBaseUrl, _environment.Configuration.AutoUpdaterBootstrapperUrl);
            }

            // The license repository and licensing client are resolved only on this path, so other
            // environments never touch licensing.
            var licenseRepository = context.Resolve<LocalStorage.Licenses.ILicenseRepository>();
            var license = licenseRepository.GetActiveLicense();
            if (license == null || license.IsPersonal)
            {
                return new AutoUpdaterService(autoUpdaterServiceBaseUrl, _environment.Configuration.AutoUpdaterBootstrapperUrl);
            }

            var licensingClient = context.Resolve<Licensing.ILicensingClient>();
            var licenseInfo = licensingClient.GetLicense(license.LicenseKey, license.LicenseData);

            var options = new Hubs.Licensing.DataContracts.LicenseDetailedInfo(licenseInfo, false).LicenseOptions;
            if (options.AllowInternalEnvironmentAutoUpdate)
            {
                autoUpdaterServiceBaseUrl = _environment.Configuration.AutoUpdaterInternalServiceBaseUrl;
            }

            return new AutoUpdaterService(autoUpdaterServiceBaseUrl, _environment.Configuration.AutoUpdaterBootstrapperUrl);
        }

        private class ApplicationShutdown : IApplicationShutdown
        {
            public void Shutdown()
            {
                // Ends the process with exit code 3. ServerAutoUpdater.Update calls this right
                // after starting the runner.
                Environment.Exit(3);
            }
        }
    }
}
