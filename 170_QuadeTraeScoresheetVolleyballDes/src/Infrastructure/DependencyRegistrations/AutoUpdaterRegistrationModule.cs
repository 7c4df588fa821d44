/*
 * Autofac module that wires the auto-updater client into the container, using application metadata
 * and environment settings taken from the LiveStatsEnvironment passed at construction. Most
 * services are registered by type. The updater, its service, the runner bootstrapper and the
 * release-notes provider use factory methods instead, because they need configuration values or a
 * file name that the container cannot supply. The factories resolve one another's contracts from
 * the context, so IAutoUpdater depends on IAutoUpdaterService, IRunnerBootstrapper and the other
 * services registered here. The module also registers MainWindowInitService as a hosted service.
 */
using System.IO;
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Configuration.ApplicationMetadata;
using QuadeTra.LiveStats.AutoUpdater.Client;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.Presentation;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Infrastructure.Services;
using Microsoft.Extensions.Hosting;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Windows.Infrastructure.DependencyRegistrations
{
    public class AutoUpdaterRegistrationModule : Module
    {
        private readonly IApplicationMetadata _applicationMetadata;
        private readonly EnvironmentConfiguration _environmentConfiguration;

        /// <summary>
        /// Metadata and configuration are captured once here and read later by the factory methods
        /// whenever components are resolved.
        /// </summary>
        public AutoUpdaterRegistrationModule(LiveStatsEnvironment liveStatsEnvironment)
        {
            _applicationMetadata = liveStatsEnvironment.ApplicationMetadata;
            _environmentConfiguration = liveStatsEnvironment.Configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // No lifetime is set, so under Autofac's default each resolve creates a new instance.
            builder.Register(CreateAutoUpdater).As<IAutoUpdater>();
            builder.Register(CreateAutoUpdaterService).As<IAutoUpdaterService>();
            builder.Register(CreateRunnerBootstrapper).As<IRunnerBootstrapper>();
            builder.RegisterType<FileDownloader>().As<IFileDownloader>();
            builder.RegisterType<ViewLauncher>().As<IViewLauncher>();
            builder.RegisterType<AutoUpdaterProcessLauncher>().As<IAutoUpdaterProcessLauncher>();
            builder.RegisterType<ApplicationShutdown>().As<IApplicationShutdown>();
            builder.RegisterType<ReleaseNotesService>().As<IReleaseNotesService>();
            builder.Register(CreateReleaseNotesProvider).As<IReleaseNotesProvider>();
            // Registered under IHostedService, the contract the generic host uses for services it
            // starts and stops with the application.
            builder.RegisterType<MainWindowInitService>().As<IHostedService>();
            
            base.Load(builder);
        }

        private AutoUpdater CreateAutoUpdater(IComponentContext context)
        {
            // The directory passed to the updater is the folder part of the event store database
            // name; for example, "C:\Data\events.db" gives "C:\Data".
            var applicationDetails = new ApplicationDetails(
                _applicationMetadata.ApplicationId,
                _applicationMetadata.ApplicationDisplayName,
                _applicationMetadata.UpgradeCode,
                _applicationMetadata.VersionInfo.BuildVersion,
                Path.GetDirectoryName(_environmentConfiguration.EventStoreDatabaseName))
            {
                ReleaseVersion = _applicationMetadata.VersionInfo.FullVersion
            };
            return new AutoUpdater(
                applicationDetails,
                context.Resolve<IAutoUpdaterService>(),
                context.Resolve<IViewLauncher>(),
                context.Resolve<IAutoUpdaterProcessLauncher>(),
                context.Resolve<IApplicationShutdown>(),
                context.Resolve<IRunnerBootstrapper>(),
                context.Resolve<IReleaseNotesService>());
        }

        private AutoUpdaterService CreateAutoUpdaterService(IComponentContext context)
        {
            return new AutoUpdaterService(
                _environmentConfiguration.AutoUpdaterServiceBaseUrl,
                _environmentConfiguration.AutoUpdaterBootstrapperUrl);
        }

        private RunnerBootstrapper CreateRunnerBootstrapper(IComponentContext context)
        {
            return new RunnerBootstrapper(
                context.Resolve<IAutoUpdaterService>(),
                context.Resolve<IViewLauncher>(),
                context.Resolve<IFileDownloader>(),
                "QuadeTra.LiveStats.AutoUpdater.Windows.Runner.exe");
        }

        /// <summary>
        /// Keeping this behind a factory and IReleaseNotesProvider means swapping the provider
        /// touches only this method.
        /// </summary>
        private EmptyReleaseNotesProvider CreateReleaseNotesProvider(IComponentContext context)
        {
            return new EmptyReleaseNotesProvider();
        }
    }
}
