/*
 * Autofac module that wires up the auto-updater services from the application's metadata and
 * environment configuration. It builds one ApplicationDetails value up front and binds it into
 * every AutoUpdater. Supporting services are registered by type, and factory methods are used
 * where construction depends on configuration or on the active license. In-app updating is bound
 * to a private updater that reports no version and does nothing, and UpdateHub is built by hand
 * around that updater.
 */
namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    using EnvironmentType = QuadeTra.LiveStats.Configuration.Environments.EnvironmentType;
    using QuadeTra.LiveStats.Configuration.Application;
    using System.IO;
    using System.Linq;

    using Autofac;

    using QuadeTra.LiveStats.AutoUpdater.Client;
    using QuadeTra.LiveStats.AutoUpdater.Client.Model;
    using QuadeTra.LiveStats.AutoUpdater.Client.Services;
    using QuadeTra.LiveStats.AutoUpdater.Client.Services.Presentation;
    using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;
    using QuadeTra.LiveStats.Basketball.Configuration;
    using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport.Update;
    using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
    using QuadeTra.LiveStats.Basketball.Licensing;

    public class AutoUpdaterRegistrationModule : Module
    {
        private readonly IApplicationMetadata applicationMetadata;
        private readonly LiveStatsEnvironment environment;

        protected EnvironmentConfiguration Configuration => this.environment.Configuration;

        public AutoUpdaterRegistrationModule(IApplicationMetadata applicationMetadata, LiveStatsEnvironment environment)
        {
            this.applicationMetadata = applicationMetadata;
            this.environment = environment;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The last constructor argument is the directory portion of the configured event store
            // database path, not the path itself.
            var applicationDetails = new ApplicationDetails(
                this.applicationMetadata.ApplicationId,
                this.applicationMetadata.ApplicationDisplayName,
                this.applicationMetadata.UpgradeCode,
                this.applicationMetadata.VersionInfo.BuildVersion,
                Path.GetDirectoryName(this.Configuration.EventStoreDatabaseName))
            {
                ReleaseVersion = this.applicationMetadata.VersionInfo.FullVersion,
            };

            // The same ApplicationDetails instance is supplied to each AutoUpdater the container
            // creates.
            builder.RegisterType<AutoUpdater>()
                .As<IAutoUpdater>()
                .WithParameter("applicationDetails", applicationDetails);

            builder
                .Register(this.CreateAutoUpdaterService)
                .As<IAutoUpdaterService>();

            builder.RegisterType<RunnerBootstrapper>()
                .As<IRunnerBootstrapper>()
                .WithParameter("runnerExecutableName", "QuadeTra.LiveStats.AutoUpdater.Windows.Runner.exe");

            builder.RegisterType<FileDownloader>()
                .As<IFileDownloader>();

            builder.RegisterType<ViewLauncher>()
                .As<IViewLauncher>();

            builder.RegisterType<AutoUpdaterProcessLauncher>()
                .As<IAutoUpdaterProcessLauncher>();

            builder.RegisterType<ApplicationShutdown>()
                .As<IApplicationShutdown>();

            builder
                .Register(this.CreateLambdaReleaseNotesService)
                .As<IReleaseNotesService>();

            // AsImplementedInterfaces makes this the implementation resolved for
            // IInAppAutoUpdater, which the UpdateHub factory below receives.
            builder.RegisterType<DoNothingInAppAutoUpdater>()
                .AsImplementedInterfaces();

            // ExternallyOwned means the container does not dispose the hub when its lifetime scope
            // ends.
            builder.Register(this.UpdateHub)
                .AsSelf()
                .ExternallyOwned();

            base.Load(builder);
        }

        private UpdateHub UpdateHub(IComponentContext context)
        {
            var updateHub = new UpdateHub(
                context.Resolve<IBasketballApplicationMetadata>(),
                context.Resolve<IInAppAutoUpdater>(),
                context.Resolve<IReleaseNotesService>(),
                this.environment,
                false);

            return updateHub;
        }

        private LambdaReleaseNotesService CreateLambdaReleaseNotesService(IComponentContext context)
        {
            return new LambdaReleaseNotesService(this.Configuration.ReleaseNotesServiceUrl);
        }

        /// <summary>
        /// Protected virtual so a derived module can replace how the URL is chosen. The
        /// registration uses Autofac's default lifetime, so this runs on each resolve of
        /// IAutoUpdaterService and repeats the license lookup each time.
        /// </summary>
        protected virtual AutoUpdaterService CreateAutoUpdaterService(IComponentContext context)
        {
            var autoUpdateBaseUrl = this.Configuration.AutoUpdaterServiceBaseUrl;
            // The default base URL is kept unless the internal-URL feature is enabled and the
            // environment is Production; in that case no license is consulted at all.
            if (!this.Configuration.FeatureConfiguration.InternalAutoUpdaterUrlEnabled ||
                 this.environment.Details.Type != EnvironmentType.Production)
            {
                return new AutoUpdaterService(autoUpdateBaseUrl, this.Configuration.AutoUpdaterBootstrapperUrl);
            }
            var repository = context.Resolve<ILicenseRepository>();
            var license = repository.GetActiveLicense();
            // No active license, or a personal one, also keeps the default URL.
            if (license == null || license.IsPersonal)
            {
                return new AutoUpdaterService(autoUpdateBaseUrl, this.Configuration.AutoUpdaterBootstrapperUrl);
            }
            var licensingClient = context.Resolve<ILicensingClient>();
            var licensingInfo = licensingClient.GetLicense(license.LicenseKey, license.LicenseData);
            // Example: an option named ALLOW_INTERNAL_AUTO_UPDATE with value "Yes" switches to the
            // internal base URL, because the value is lowercased before comparison. The name must
            // match exactly, and a value of "no" or a missing option keeps the default. The
            // bootstrapper URL is the same in every branch.
            if (licensingInfo.LicenseOptions != null && licensingInfo.LicenseOptions.Any(o =>
                    o.Name == "ALLOW_INTERNAL_AUTO_UPDATE" && o.Value.ToLower() == "yes"))
            {
                autoUpdateBaseUrl = this.Configuration.AutoUpdaterInternalServiceBaseUrl;
            }

            return new AutoUpdaterService(autoUpdateBaseUrl, this.Configuration.AutoUpdaterBootstrapperUrl);
        }

        private class DoNothingInAppAutoUpdater : IInAppAutoUpdater
        {
            public VersionDetails GetAvailableVersion()
            {
                return null;
            }

            public void Update()
            {
            }
        }
    }
}
