/*
 * Wires up auto-updating. IAutoUpdater is built from the application's metadata plus a resolved
 * update service, process launcher, runner bootstrapper and shutdown service. The update service
 * is created from two configured URLs and can be replaced by subclasses. The bootstrapper pairs
 * that service with a file downloader and a fixed runner executable name. ApplicationExitManager
 * is registered as a shared instance under every interface it implements.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;

using Autofac;
using QuadeTra.LiveStats.AutoUpdater.Client;
using QuadeTra.LiveStats.AutoUpdater.Client.Model;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Services;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    [ExcludeFromCodeCoverage]
    public class AutoUpdaterRegistrationModule : Module
    {
        protected readonly IApplicationMetadata ApplicationMetadata;
        protected readonly EnvironmentConfiguration Configuration;
        protected readonly ILiveStatsEnvironment Environment;

        public AutoUpdaterRegistrationModule(ILiveStatsEnvironment environment)
        {
            Environment = environment;
            Configuration = environment.Configuration;
            ApplicationMetadata = environment.ApplicationMetadata;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // These delegate and type registrations carry no SingleInstance, so each resolve
            // builds a new object, as does each factory below.
            builder.Register(CreateAutoUpdater).As<IAutoUpdater>();
            builder.Register(CreateAutoUpdaterService).As<IAutoUpdaterService>();
            builder.Register(CreateRunnerBootstrapper).As<IRunnerBootstrapper>();
            builder.RegisterType<FileDownloader>().As<IFileDownloader>();
            builder.RegisterType<AutoUpdaterProcessLauncher>().As<IAutoUpdaterProcessLauncher>();
            builder.RegisterType<ApplicationExitManager>().AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// The install directory passed on is the parent of the environment's directory, for
        /// example C:\Apps\Stats\bin gives C:\Apps\Stats. The build version and the full release
        /// version are both carried in the details.
        /// </summary>
        private AutoUpdaterWithoutViewLauncher CreateAutoUpdater(IComponentContext context)
        {
            return new AutoUpdaterWithoutViewLauncher(
                new ApplicationDetails(
                    ApplicationMetadata.ApplicationId,
                    ApplicationMetadata.ApplicationDisplayName,
                    ApplicationMetadata.UpgradeCode,
                    ApplicationMetadata.VersionInfo.BuildVersion,
                    Directory.GetParent(Environment.DirectoryPath).FullName)
                {
                    ReleaseVersion = ApplicationMetadata.VersionInfo.FullVersion
                },
                context.Resolve<IAutoUpdaterService>(),
                context.Resolve<IAutoUpdaterProcessLauncher>(),
                context.Resolve<IRunnerBootstrapper>(),
                context.Resolve<IApplicationShutdown>()
            );
        }

        /// <summary>
        /// Virtual so a derived module can supply different URLs or a subclass of
        /// AutoUpdaterService.
        /// </summary>
        protected virtual AutoUpdaterService CreateAutoUpdaterService(IComponentContext context)
        {
            return new AutoUpdaterService(Configuration.AutoUpdaterServiceBaseUrl, Configuration.AutoUpdaterBootstrapperUrl);
        }

        /// <summary>
        /// Static because it uses no module state; the runner executable name is fixed here rather
        /// than read from configuration.
        /// </summary>
        static RunnerBootstrapperWithoutViewLauncher CreateRunnerBootstrapper(IComponentContext context)
        {
            return new RunnerBootstrapperWithoutViewLauncher(
                context.Resolve<IAutoUpdaterService>(),
                context.Resolve<IFileDownloader>(),
                "QuadeTra.LiveStats.AutoUpdater.Windows.Runner.exe");
        }
    }
}
