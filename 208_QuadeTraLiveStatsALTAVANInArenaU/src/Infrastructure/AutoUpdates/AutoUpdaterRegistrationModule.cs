/*
 * Registers the auto-updater client with Autofac. The update service takes its two addresses from
 * Configuration, and CreateAutoUpdater builds the updater from the application's identity and the
 * other registered services. The dialogs come from ViewLauncher. IApplicationInformation is not
 * registered here, so this module needs a container that also loads a module providing it, as
 * IocContainerBuilder does with ServicesRegistrationModule.
 */
using System;
using System.Reflection;
using Autofac;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Configurations;
using QuadeTra.LiveStats.AutoUpdater.Client;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.Presentation;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.AutoUpdates
{
    /// <summary>
    /// The auto-updater with its dialogs, asking the update service named in the configuration.
    /// </summary>
    public class AutoUpdaterRegistrationModule : Autofac.Module
    {
        private readonly Configuration configuration;

        public AutoUpdaterRegistrationModule(Configuration configuration)
        {
            this.configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateAutoUpdater).As<IAutoUpdater>();
            // Both URLs are read when IAutoUpdaterService is resolved, not when the module loads.
            // No lifetime is given, so each resolve creates a new service.
            builder.Register(_ => new AutoUpdaterService(configuration.AutoUpdaterServiceBaseUrl, configuration.AutoUpdaterBootstrapperUrl))
                .As<IAutoUpdaterService>();
            // The runner's executable file name is fixed here rather than taken from the
            // configuration.
            builder.Register(c => new RunnerBootstrapper(c.Resolve<IAutoUpdaterService>(), c.Resolve<IViewLauncher>(),
                    c.Resolve<IFileDownloader>(), "QuadeTra.LiveStats.AutoUpdater.Windows.Runner.exe"))
                .As<IRunnerBootstrapper>();
            // Release notes come from an EmptyReleaseNotesProvider that is created inline rather
            // than resolved from the container.
            builder.Register(c => new ReleaseNotesService(new EmptyReleaseNotesProvider(), c.Resolve<IAutoUpdaterService>()))
                .As<IReleaseNotesService>();
            builder.RegisterType<FileDownloader>().As<IFileDownloader>();
            builder.RegisterType<AutoUpdaterProcessLauncher>().As<IAutoUpdaterProcessLauncher>();
            builder.RegisterType<ViewLauncher>().As<IViewLauncher>();
            builder.RegisterType<ApplicationShutdown>().As<IApplicationShutdown>();
        }

        private static AutoUpdater.Client.AutoUpdater CreateAutoUpdater(IComponentContext context)
        {
            // The version passed to ApplicationDetails comes from the assembly that holds this
            // module. ReleaseVersion comes from IApplicationInformation, which
            // ServicesRegistrationModule builds from the entry assembly when there is one, so the
            // two values need not match.
            var applicationInformation = context.Resolve<IApplicationInformation>();
            // The installer's upgrade code is not part of this code base, so none is sent.
            var applicationDetails = new ApplicationDetails(applicationInformation.Id, applicationInformation.Name, Guid.Empty,
                Assembly.GetExecutingAssembly().GetName().Version, applicationInformation.DataFolder)
            {
                ReleaseVersion = applicationInformation.VersionInfo.FullVersion
            };

            return new AutoUpdater.Client.AutoUpdater(applicationDetails, context.Resolve<IAutoUpdaterService>(),
                context.Resolve<IViewLauncher>(), context.Resolve<IAutoUpdaterProcessLauncher>(),
                context.Resolve<IApplicationShutdown>(), context.Resolve<IRunnerBootstrapper>(),
                context.Resolve<IReleaseNotesService>());
        }
    }
}
