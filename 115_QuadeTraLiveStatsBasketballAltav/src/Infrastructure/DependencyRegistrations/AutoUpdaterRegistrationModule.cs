/*
 * Registers the auto-updater components with Autofac. The updater gets a description of this
 * application built from static metadata, the running assembly's version and an install directory.
 * The updater service is pointed at the configured base URL, and the other updater collaborators
 * are registered by type with no extra parameters.
 */
using System.IO;
using System.Reflection;
using Autofac;
using QuadeTra.LiveStats.AutoUpdater.Windows.Client;
using QuadeTra.LiveStats.AutoUpdater.Windows.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Windows.Client.Service;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class AutoUpdaterRegistrationModule : Autofac.Module
    {
        private readonly EnvironmentConfig configuration;

        public AutoUpdaterRegistrationModule(EnvironmentConfig configuration)
        {
            this.configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The directory is the folder part of the configured event store database name, so
            // that setting must hold a path; a bare file name yields an empty string.
            var applicationDetails = new ApplicationDetails(
                ApplicationMetadata.ApplicationId,
                ApplicationMetadata.ApplicationDisplayName,
                ApplicationMetadata.UpgradeCode,
                Assembly.GetExecutingAssembly().GetName().Version,
                Path.GetDirectoryName(configuration.EventStoreDatabaseName));

            // WithParameter matches by constructor parameter name, so renaming applicationDetails
            // or serviceBaseUrl in the target constructors stops these values from being supplied.
            builder.RegisterType<AutoUpdater.Windows.Client.AutoUpdater>().As<IAutoUpdater>()
                .WithParameter("applicationDetails", applicationDetails);
            builder.RegisterType<AutoUpdaterService>().As<IAutoUpdaterService>()
                .WithParameter("serviceBaseUrl", configuration.AutoUpdaterServiceBaseUrl);
            builder.RegisterType<ViewLauncher>().As<IViewLauncher>();
            builder.RegisterType<AutoUpdaterProcessLauncher>().As<IAutoUpdaterProcessLauncher>();
            builder.RegisterType<ApplicationShutdownWrapper>().As<IApplicationShutdownWrapper>();
            base.Load(builder);
        }
    }
}
