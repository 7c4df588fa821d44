/*
 * Registers the web API stack in an Autofac container for the current environment. Two
 * configuration flags decide which handlers are registered: a stream-key handler, an
 * external-credentials handler, or both plus a composite built from them. With neither flag set,
 * this module registers no authentication handler. One shared WebapiClient is built from settings
 * holding the configured URL, retry values and an API key from the secrets provider. Every feature
 * client resolves that client, and all of these registrations are singletons.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.ApplicationData.Client.V1;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.ErrorReports.Client.V1;
using QuadeTra.LiveStats.License.Client.V1;
using QuadeTra.LiveStats.LiveAccess.Client.V1;
using QuadeTra.LiveStats.Prematch.Client.V1;
using QuadeTra.LiveStats.ReleaseNotes.Client.V1;
using QuadeTra.LiveStats.Reports.Client.V1;
using QuadeTra.LiveStats.Synchronization.Client.V1;
using QuadeTra.LiveStats.Webapi.Client;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Settings;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DesktopBase.Modules;

[ExcludeFromCodeCoverage]
public sealed class WebapiRegistrationModule : EnvironmentRegistrationModule
{
    private readonly SecretsProvider _secretsProvider;

    public WebapiRegistrationModule(ILiveStatsEnvironment environment, SecretsProvider secretsProvider) : base(environment)
    {
        _secretsProvider = secretsProvider;
    }

    protected override void Load(ContainerBuilder builder)
    {
        // With both flags, the two handlers are exposed only as their own interfaces, which the
        // composite resolves. The composite itself is exposed under every interface it implements.
        if (Environment.Configuration.IsUserAuthenticationEnabled && Environment.Configuration.IsStreamKeyAuthenticationEnabled)
        {
            builder.Register(CreateStreamKeyAuthenticationHandler).As<IStreamKeyAuthenticationHandler>().SingleInstance();
            builder.Register(CreateExternalCredentialsAuthenticationHandler).As<IExternalCredentialsAuthenticationHandler>().SingleInstance();
            builder.Register(CreateCompositeCredentialsAuthenticationHandler).AsImplementedInterfaces().SingleInstance();
        }
        else if (Environment.Configuration.IsUserAuthenticationEnabled)
        {
            // With a single flag, that one handler is exposed directly under all its interfaces.
            builder.Register(CreateExternalCredentialsAuthenticationHandler).AsImplementedInterfaces().SingleInstance();
        }
        else if (Environment.Configuration.IsStreamKeyAuthenticationEnabled)
        {
            builder.Register(CreateStreamKeyAuthenticationHandler).AsImplementedInterfaces().SingleInstance();
        }
        
        // Autofac runs these factories only at resolve time, so registration order does not
        // matter. The feature clients below depend on this singleton through IWebapiClient.
        builder.Register(CreateApiClient).AsImplementedInterfaces().SingleInstance();
        builder.Register(CreateApplicationDataClient).AsImplementedInterfaces().SingleInstance();
        builder.Register(CreatePrematchApiClient).AsImplementedInterfaces().SingleInstance();
        builder.Register(CreateLiveAccessClient).AsImplementedInterfaces().SingleInstance();
        builder.Register(CreateReleaseNotesApiClient).AsImplementedInterfaces().SingleInstance();
        builder.Register(CreateErrorReportsClient).AsImplementedInterfaces().SingleInstance();
        builder.Register(CreateReportsUploadClient).AsImplementedInterfaces().SingleInstance();
        builder.Register(CreateLicenseClient).AsImplementedInterfaces().SingleInstance();
        builder.Register(CreateSynchronizationClient).AsImplementedInterfaces().SingleInstance();

        base.Load(builder);
    }
    
    /// <summary>
    /// With neither authentication flag set, this resolve succeeds only if some other registration
    /// provides an IAuthenticationHandler.
    /// </summary>
    private WebapiClient CreateApiClient(IComponentContext context)
        => WebapiClientFactory.Create(CreateWebapiClientSettings(),
            context.Resolve<IAuthenticationHandler>(),
            context.Resolve<IHttpClientFactory>(),
            context.Resolve<ILogger<IWebapiClient>>());

    /// <summary>
    /// Builds its own settings instance, API key included, separate from the one the web API client
    /// gets.
    /// </summary>
    private IStreamKeyAuthenticationHandler CreateStreamKeyAuthenticationHandler(IComponentContext context)
        => AuthenticationHandlerFactory.CreateStreamKey(CreateWebapiClientSettings(),
            context.Resolve<IHttpClientFactory>(),
            context.Resolve<ILogger<IAuthenticationHandler>>());

    /// <summary>
    /// Needs only a logger, not the web API settings.
    /// </summary>
    private IExternalCredentialsAuthenticationHandler CreateExternalCredentialsAuthenticationHandler(IComponentContext context)
        => AuthenticationHandlerFactory.CreateExternalCredentials(context.Resolve<ILogger<IExternalCredentialsAuthenticationHandler>>());

    /// <summary>
    /// Resolves the two singleton handlers registered next to it, so this factory is used only when
    /// both flags are set.
    /// </summary>
    private ICompositeAuthenticationHandler CreateCompositeCredentialsAuthenticationHandler(IComponentContext context)
        => AuthenticationHandlerFactory.CreateCompositeHandler(
            context.Resolve<IStreamKeyAuthenticationHandler>(),
            context.Resolve<IExternalCredentialsAuthenticationHandler>());
    
    /// <summary>
    /// These factories are static because they need nothing but the container, and each wraps the
    /// shared IWebapiClient.
    /// </summary>
    private static PrematchClient CreatePrematchApiClient(IComponentContext context)
        => new(context.Resolve<IWebapiClient>());

    private static ApplicationDataClient CreateApplicationDataClient(IComponentContext context)
        => new(context.Resolve<IWebapiClient>());

    private static ReleaseNotesClient CreateReleaseNotesApiClient(IComponentContext context)
        => new(context.Resolve<IWebapiClient>());

    private static ErrorReportsClient CreateErrorReportsClient(IComponentContext context)
        => new(context.Resolve<IWebapiClient>());

    private static ReportsUploadClient CreateReportsUploadClient(IComponentContext context)
        => new(context.Resolve<IWebapiClient>());

    private static LicenseClient CreateLicenseClient(IComponentContext context)
        => new(context.Resolve<IWebapiClient>());

    private static SynchronizationClient CreateSynchronizationClient(IComponentContext context)
        => new(context.Resolve<IWebapiClient>());

    /// <summary>
    /// The only feature client here that also takes a logger.
    /// </summary>
    private static LiveAccessClient CreateLiveAccessClient(IComponentContext context)
        => new(context.Resolve<ILogger<LiveAccessClient>>(), context.Resolve<IWebapiClient>());

    /// <summary>
    /// Each call builds a new options object and repeats the secrets lookup. The key is fetched by
    /// a fixed index and the environment type, so each environment type can map to its own key.
    /// </summary>
    private IOptions<WebapiClientSettings> CreateWebapiClientSettings()
        => Options.Create(new WebapiClientSettings
        {
            BaseUrl = Configuration.WebapiUrl,
            MaxRetries = Configuration.WebapiMaxRetries,
            RetryInterval = Configuration.WebapiRetryInterval,
            ApiKey = _secretsProvider.Get(Constants.Secret.WebapiKeyIndex, Environment.Details.Type),
        });
}
