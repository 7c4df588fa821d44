/*
 * A factory contract that builds a server bootstrapper from application metadata, command-line
 * options and an environment switcher. The switcher is the one the bootstrapper later registers in
 * its container. Its type constraints repeat those of the bootstrapper it returns.
 */
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.DesktopBase.AspNet.Server
{
    public interface IBootstrapperFactory<TEnvironment, TEnvironmentConfig, TApplicationMetadata, TStartupModel>
        where TEnvironment : LiveStatsEnvironment<TEnvironmentConfig, TApplicationMetadata>
        where TEnvironmentConfig : EnvironmentConfigurationBase, new()
        where TApplicationMetadata : IApplicationMetadata
        where TStartupModel : StartupModelBase
    {
        ServerBootstrapperBase<TEnvironment, TEnvironmentConfig, TApplicationMetadata, TStartupModel> Create(
            TApplicationMetadata metadata
            , CommandLineOptionsBase<TStartupModel> commandLineOptions
            , ILiveStatsEnvironmentSwitcher environmentSwitcher
        );
    }
}
