/*
 * Wires time synchronization: a TimeSynchronizationOptions instance, a WebapiTimeSynchronizer, a
 * SynchronizedTimeProvider and a TimeSynchronizationWorker, each a single shared instance. The
 * provider pulls the synchronizer and the options' update threshold from the container. When
 * offset caching is enabled, it starts from an offset stored in application settings instead of
 * none.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.LocalStorage.ApplicationSettings;
using QuadeTra.LiveStats.Synchronization.Client.V1;
using QuadeTra.LiveStats.Synchronization.Time;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.DesktopBase.Modules;

[ExcludeFromCodeCoverage]
public sealed class SynchronizationRegistrationModule(ILiveStatsEnvironment environment) :
    EnvironmentRegistrationModule(environment)
{
    protected override void Load(ContainerBuilder builder)
    {
        var options = new TimeSynchronizationOptions()
        {
            SyncInterval = Environment.Configuration.TimeSyncInterval,
            UpdateThreshold = Environment.Configuration.TimeSyncThreshold
        };

        builder.RegisterInstance(options)
            .AsSelf();

        // The retry limit is passed as a double number of seconds, so a 90-second TimeSpan becomes
        // 90.0.
        builder.Register(context => new WebapiTimeSynchronizer(
            context.Resolve<ISynchronizationClient>(), context.Resolve<ILogger<WebapiTimeSynchronizer>>(),
            Environment.Configuration.MaxTimeSyncRetryTime.TotalSeconds))
            .AsImplementedInterfaces()
            .SingleInstance();

        // Also registered as the TimeProvider base class, so code asking for TimeProvider gets
        // this same synchronized singleton.
        builder.Register(context =>
            {
                var logger = context.Resolve<ILogger<SynchronizedTimeProvider>>();
                var timeSynchronizationOptions = context.Resolve<TimeSynchronizationOptions>();
                var timeSynchronizer = context.Resolve<ITimeSynchronizer>();

                TimeSpan? cachedOffset = null;
                if (Environment.Configuration.IsTimeOffsetCacheEnabled)
                {
                    var repository = context.Resolve<IApplicationSettingsRepository>();
                    // A missing or unparsable stored offset leaves cachedOffset null; a stored
                    // value such as 00:00:01.5 parses to 1.5 seconds.
                    if (TimeSpan.TryParse(repository.Get("LocalTimeOffset", string.Empty), out var offset))
                    {
                        // The timestamp is read only for the log message and is not checked.
                        var timestamp = repository.Get("LastSyncedTimeAt", string.Empty);
                        logger.LogInformation("Initializing with stored offset {offset} from {cacheTimestamp}", offset,
                            timestamp);
                        cachedOffset = offset;
                    }
                }

                return new SynchronizedTimeProvider(timeSynchronizer, cachedOffset,
                    timeSynchronizationOptions.UpdateThreshold, logger);
            })
            .AsImplementedInterfaces()
            .As<TimeProvider>()
            .SingleInstance();

        builder.RegisterType<TimeSynchronizationWorker>()
            .AsSelf()
            .SingleInstance();

        base.Load(builder);
    }
}
