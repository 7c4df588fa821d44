/*
 * A headless variant of the bootstrapper core. The splash screen, configuration error and startup
 * error displays are empty, so these cases show nothing. The environment switcher passed to the
 * constructor is registered in the container as the ILiveStatsEnvironmentSwitcher.
 */
using System.Collections.Generic;
using Autofac;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.DesktopBase.AspNet.Server
{
    public abstract class ServerBootstrapperBase<TEnvironment, TEnvironmentConfiguration, TApplicationMetadata, TStartupModel>
        : BootstrapperCore<TEnvironment, TEnvironmentConfiguration, TApplicationMetadata, TStartupModel>
        where TEnvironment : LiveStatsEnvironment<TEnvironmentConfiguration, TApplicationMetadata>
        where TEnvironmentConfiguration : EnvironmentConfigurationBase, new()
        where TApplicationMetadata : IApplicationMetadata
        where TStartupModel : StartupModelBase
    {
        private readonly ILiveStatsEnvironmentSwitcher environmentSwitcher;

        protected ServerBootstrapperBase(
            TApplicationMetadata applicationMetadata
            , CommandLineOptionsBase<TStartupModel> commandLineOptions
            , ILiveStatsEnvironmentSwitcher environmentSwitcher
        ) : base(applicationMetadata, commandLineOptions)
        {
            this.environmentSwitcher = environmentSwitcher;
        }

        protected override void DisplaySplashScreen()
        {
        }

        protected override void DisplayConfigurationError(IEnumerable<string> missingConfigurationKeys)
        {
        }

        protected override void RegisterEnvironmentSwitcher(ContainerBuilder builder)
        {
            // Registered as an instance, so every resolution returns this same object. In
            // ApplicationBase's flow, that object is the application itself, and calling
            // SwitchEnvironment on it ends the process.
            builder.RegisterInstance(environmentSwitcher).As<ILiveStatsEnvironmentSwitcher>();
        }

        protected override void DisplayStartupError(string errorMessage, string errorDetails)
        {
        }
    }
}
