/*
 * Base module for reporting storage, registering a singleton ReportsUploadService and a singleton
 * storage service that each derived class must build through CreateReportsStorageService. Upload
 * settings combine configuration limits (size, retries, retry interval, timeout, enablement) with
 * league, sport and application id from the environment. CreateReportsStorageSettings gives
 * derived classes a settings object whose enablement, timeout and retry values match the upload
 * settings. base.Load runs first here, before the two registrations.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Extensions;
using QuadeTra.LiveStats.ReportingStorage;
using QuadeTra.LiveStats.ReportingStorage.Settings;
using QuadeTra.LiveStats.Reports.Client.V1;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DesktopBase.Modules;

[ExcludeFromCodeCoverage]
public abstract class ReportingStorageRegistrationModule : EnvironmentRegistrationModule
{
    /// <summary>
    /// The container calls this once, on first resolution, because its registration in Load is
    /// SingleInstance.
    /// </summary>
    protected abstract ReportsStorageServiceBase CreateReportsStorageService(IComponentContext context);

    protected ReportingStorageRegistrationModule(ILiveStatsEnvironment environment)
        : base(environment)
    {
    }

    protected override void Load(ContainerBuilder builder)
    {
        base.Load(builder);

        builder.Register(CreateReportsUploadService)
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.Register(CreateReportsStorageService)
            .AsImplementedInterfaces()
            .SingleInstance();
    }

    private ReportsUploadService CreateReportsUploadService(IComponentContext context)
    {
        return new ReportsUploadService(Options.Create(CreateReportsUploadSettings()),
            context.Resolve<ILogger<ReportsUploadService>>(),
            context.Resolve<IReportsUploadClient>(), context.Resolve<IHttpClientFactory>());
    }

    /// <summary>
    /// Builds a new settings object on each call; the upload service factory wraps it in
    /// Options.Create, so the values are fixed when that singleton is first resolved.
    /// </summary>
    protected ReportsUploadSettings CreateReportsUploadSettings()
    {
        return new ReportsUploadSettings()
        {
            MaxUploadSizeInMegabytes = Configuration.ReportsMaxUploadSizeInMegabytes,
            MaxRetries = Configuration.ReportsUploadMaxRetries,
            MaxRetryInterval = Configuration.ReportsUploadMaxRetryInterval,
            League = Environment.GetLeague(),
            SportId = Environment.SportId,
            ApplicationId = Environment.ApplicationMetadata.ApplicationType.Id(),
            IsReportsStorageEnabled = Configuration.IsReportsStorageEnabled,
            ReportsStorageTimeout = Configuration.ReportsStorageTimeout,
        };
    }

    protected ReportsStorageSettings CreateReportsStorageSettings()
    {
        return new ReportsStorageSettings()
        {
            IsReportsStorageEnabled = Configuration.IsReportsStorageEnabled,
            ReportsStorageTimeout = Configuration.ReportsStorageTimeout,
            MaxRetries = Configuration.ReportsUploadMaxRetries,
            MaxRetryInterval = Configuration.ReportsUploadMaxRetryInterval
        };
    }
}
