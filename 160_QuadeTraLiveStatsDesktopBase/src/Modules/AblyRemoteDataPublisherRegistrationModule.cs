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
        public AblyRemoteDataPublisherRegistrationModule(ILiveStatsEnvironment environment)
            : base(environment)
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            if (Configuration.IsPublisherEnabled || Configuration.IsHeartbeatEnabled)
            {
                builder.RegisterModule(new RemoteData.Ably.Registration.AblyRegistrationModule());
                builder.RegisterType<AblyTokenProvider>().AsImplementedInterfaces().SingleInstance();
            }

            if (Configuration.IsPublisherEnabled)
            {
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
            return new AblyConfig(
                sourceId: Configuration.Source,
                eventsFeedType: Configuration.EventsFeedType,
                sportId: Configuration.SportId.ToString(),
                sportApiVersion: Configuration.SportApiVersion,
                mapFixturesAndGameMetadataToMatch: false,
                timeInPublisherWithoutSubscribebers: TimeSpan.FromSeconds(2),
                publishingInterval: TimeSpan.FromSeconds(5),
                publishTimeout: TimeSpan.FromSeconds(70)
                );
        }


        private AblyHeartbeatConfig CreateAblyHeartbeatConfig()
        {
            return new AblyHeartbeatConfig(
                sourceId: Configuration.Source,
                feedType: Configuration.HeartbeatFeedType,
                sportId: Configuration.SportId.ToString(),
                sportApiVersion: Configuration.SportApiVersion,
                mapFixturesAndGameMetadataToMatch: true)
            {
                Period = Configuration.HeartbeatPeriod,
                Expiration = Configuration.HeartbeatExpiration,
                StopTimeout = Configuration.HeartbeatStopTimeout
            };
        }
    }
}
