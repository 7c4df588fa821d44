/*
 * Registers the Ably-based remote data components in the Autofac container, driven by two
 * environment flags: publisher and heartbeat. When either flag is set, the shared Ably
 * registration and one token provider are added, so both features use the same provider instance.
 * Each enabled feature then adds its own module, built from the config that the matching Create
 * method returns, plus a status service. Both configs always enable retry, use a 70-second
 * acknowledgement timeout and share the same token polling and refresh timings.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Services;
using QuadeTra.LiveStats.RemoteData.Ably;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Ably;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Registration;
using QuadeTra.LiveStats.RemoteData.Publisher.Registration;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    [ExcludeFromCodeCoverage]
    public sealed class AblyRemoteDataPublisherRegistrationModule : EnvironmentRegistrationModule
    {
        /// <summary>
        /// Shared by both configs, so the publisher and the heartbeat poll token state on the same
        /// one-minute schedule.
        /// </summary>
        private static readonly TimeSpan TokenPollingInterval = TimeSpan.FromMinutes(1);
        /// <summary>
        /// Refresh lead time passed to both configs. A token is to be renewed once it is within
        /// five minutes of expiring.
        /// </summary>
        private static readonly TimeSpan TokenRefreshBeforeExpiration = TimeSpan.FromMinutes(5);

        public AblyRemoteDataPublisherRegistrationModule(ILiveStatsEnvironment environment)
            : base(environment)
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            // With both flags false, Load registers nothing at all. SingleInstance gives one token
            // provider per container, shared by whichever features are enabled.
            if (Configuration.IsPublisherEnabled || Configuration.IsHeartbeatEnabled)
            {
                builder.RegisterModule(new RemoteData.Ably.Registration.AblyRegistrationModule());
                builder.RegisterType<AblyTokenProvider>().AsImplementedInterfaces().SingleInstance();
            }

            if (Configuration.IsPublisherEnabled)
            {
                // The config is built at registration time, so configuration values are read once
                // when the module loads.
                builder.RegisterModule(new AblyPublisherRegistrationModule(CreateAblyConfig()));
                builder.RegisterType<RemoteDataPublisherStatusService>().AsImplementedInterfaces();
            }

            if (Configuration.IsHeartbeatEnabled)
            {
                builder.RegisterModule(new AblyHeartbeatRegistrationModule(CreateAblyHeartbeatConfig()));
                builder.RegisterType<RemoteDataHeartbeatStatusService>().AsImplementedInterfaces();
            }
        }

        private AblyConfig CreateAblyConfig()
        {
            // The real constructor: the publish timeout of 70 s is the acknowledgement timeout; the
            // publishing interval, idle time and match mapping of another version have no place here.
            return new AblyConfig(
                source: Configuration.Source,
                feedType: Configuration.EventsFeedType,
                sportId: Configuration.SportId.ToString(),
                sportApiVersion: Configuration.SportApiVersion,
                retryEnabled: true,
                acknowledgementTimeout: TimeSpan.FromSeconds(70),
                tokenPollingInterval: TokenPollingInterval,
                tokenRefreshBeforeExpiration: TokenRefreshBeforeExpiration);
        }


        /// <summary>
        /// Differs from the publisher config in two ways. It uses the heartbeat feed type, and the
        /// object initializer adds the heartbeat period, expiration and stop timeout from
        /// configuration.
        /// </summary>
        private AblyHeartbeatConfig CreateAblyHeartbeatConfig()
        {
            return new AblyHeartbeatConfig(
                source: Configuration.Source,
                feedType: Configuration.HeartbeatFeedType,
                sportId: Configuration.SportId.ToString(),
                sportApiVersion: Configuration.SportApiVersion,
                retryEnabled: true,
                acknowledgementTimeout: TimeSpan.FromSeconds(70),
                tokenPollingInterval: TokenPollingInterval,
                tokenRefreshBeforeExpiration: TokenRefreshBeforeExpiration)
            {
                Period = Configuration.HeartbeatPeriod,
                Expiration = Configuration.HeartbeatExpiration,
                StopTimeout = Configuration.HeartbeatStopTimeout
            };
        }
    }
}
