/*
 * Registers three container singletons for release notes: an options object, a content client and
 * a provider. The provider consumes the options and the content client, plus a release-notes
 * client resolved from the container. The settings are filled from the environment (application
 * type id, sport, league, build version) when first resolved. Every registration is
 * SingleInstance, so each factory runs at most once per container and later environment changes do
 * not reach these objects. Registration order does not matter, since Autofac runs the factories
 * lazily on resolution.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Api.Clients;
using QuadeTra.LiveStats.Api.Settings;
using QuadeTra.LiveStats.Configuration.Extensions;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.ReleaseNotes.Client.V1;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DesktopBase.Modules;

[ExcludeFromCodeCoverage]
public sealed class ReleaseNotesRegistrationModule(ILiveStatsEnvironment environment) :
    EnvironmentRegistrationModule(environment)
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.Register(CreateReleaseNotesSettings)
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.Register(CreateReleaseNotesContentClient)
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.Register(CreateReleaseNotesProvider)
            .AsImplementedInterfaces()
            .SingleInstance();

        base.Load(builder);
    }

    private IOptions<ReleaseNotesSettings> CreateReleaseNotesSettings(IComponentContext context)
    {
        // The values are copied into a fixed IOptions wrapper, so consumers see the environment as
        // it was when the settings were first resolved.
        return Options.Create(new ReleaseNotesSettings()
        {
            ApplicationId = Environment.ApplicationMetadata.ApplicationType.Id(),
            SportId = Environment.SportId,
            League = Environment.GetLeague(),
            Version = Environment.ApplicationMetadata.VersionInfo.BuildVersion
        });
    }

    private static IReleaseNotesProvider CreateReleaseNotesProvider(IComponentContext context)
    {
        return new ReleaseNotesProvider(context.Resolve<IOptions<ReleaseNotesSettings>>(),
            context.Resolve<IReleaseNotesClient>(),
            context.Resolve<IReleaseNotesContentClient>());
    }

    private static IReleaseNotesContentClient CreateReleaseNotesContentClient(IComponentContext context)
    {
        return new ReleaseNotesContentClient(context.Resolve<ILogger<ReleaseNotesContentClient>>(),
            context.Resolve<IHttpClientFactory>());
    }
}
