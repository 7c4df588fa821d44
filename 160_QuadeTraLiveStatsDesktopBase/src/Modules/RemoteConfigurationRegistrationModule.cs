/*
 * Registers one singleton RemoteConfigurationUpdater, built from a logger, the application data
 * client, the settings repository, the environment and a remote configuration file path.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.ApplicationData.Client.V1;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Remote.Extensions;
using QuadeTra.LiveStats.Configuration.Remote.Persistence;
using QuadeTra.LiveStats.LocalStorage.ApplicationSettings;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.DesktopBase.Modules;

[ExcludeFromCodeCoverage]
public sealed class RemoteConfigurationRegistrationModule : EnvironmentRegistrationModule
{
    private readonly string _remoteConfigFilePath;

    public RemoteConfigurationRegistrationModule(LiveStatsEnvironmentBase environment)
        : base(environment)
    {
        // The path is computed once, when the module is constructed and before the container is
        // built, so every updater sees the same value.
        _remoteConfigFilePath = environment.GetRemoteConfigFilePath();
    }

    protected override void Load(ContainerBuilder builder)
    {
        builder.Register(CreateRemoteConfigurationUpdater)
            .AsImplementedInterfaces()
            .SingleInstance();

        base.Load(builder);
    }

    /// <summary>
    /// Returns the concrete type, but AsImplementedInterfaces exposes only its interfaces, so
    /// consumers cannot resolve RemoteConfigurationUpdater itself.
    /// </summary>
    private RemoteConfigurationUpdater CreateRemoteConfigurationUpdater(IComponentContext context)
    {
        return new RemoteConfigurationUpdater(context.Resolve<ILogger<RemoteConfigurationUpdater>>(),
            context.Resolve<IApplicationDataClient>(), context.Resolve<IApplicationSettingsRepository>(),
            Environment, _remoteConfigFilePath);
    }
}
