/*
 * Registers each type in the supplied assemblies that is assignable to
 * ConnectionStateAggregatorBase, as itself and as its interfaces, with one shared instance per
 * type. Each of these types receives the same IOptions<ConnectionSettings>, built once during Load
 * from the environment configuration. The settings hold four dictionaries keyed by FeedType, and
 * every enum value gets an entry in each one. Per-feed publish and subscribe flags come from
 * specific configuration switches. Lead times before game start are the same for all feeds.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;

using Autofac;

using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Connection.Services;
using QuadeTra.LiveStats.Connection.Services.Settings;
using QuadeTra.LiveStats.Models;

using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    [ExcludeFromCodeCoverage]
    public sealed class ConnectionRegistrationModule : AssemblyModule
    {
        public ConnectionRegistrationModule(ILiveStatsEnvironment environment, Assembly[] assemblies) : base(environment, assemblies)
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The filter also admits ConnectionStateAggregatorBase itself if it lies in one of the
            // assemblies.
            builder.RegisterAssemblyTypes(Assemblies)
                .Where(t => typeof(ConnectionStateAggregatorBase).IsAssignableFrom(t))
                .WithParameter(new TypedParameter(typeof(IOptions<ConnectionSettings>), CreatePublishConfig())).AsSelf().AsImplementedInterfaces().SingleInstance();
            base.Load(builder);
        }

        private IOptions<ConnectionSettings> CreatePublishConfig()
        {
            // Dictionary.Add below throws on a repeated key, so each value returned here must be
            // distinct for the loop to finish.
            var values = ((FeedType[])Enum.GetValues(typeof(FeedType))).ToArray();

            Dictionary<FeedType, TimeSpan> publishTimesBeforeGameStart = [];
            Dictionary<FeedType, TimeSpan> subscribeTimesBeforeGameStart = [];
            Dictionary<FeedType, bool> arePublishServicesEnabled = [];
            Dictionary<FeedType, bool> areSubscriberServicesEnabled = [];

            foreach (var value in values)
            {
                // Only DataPlatform can ever have its subscriber flag switched on; every other
                // case hard-codes subscribing to false.
                switch (value)
                {
                    case FeedType.RemoteDataPublisher:
                        arePublishServicesEnabled.Add(value, Configuration.IsPublisherEnabled);
                        areSubscriberServicesEnabled.Add(value, false);
                        break;

                    case FeedType.Heartbeat:
                        // Publishing is on if either heartbeat switch is set, for example
                        // IsHeartbeatEnabled false and IsDataPlatformHeartbeatEnabled true gives
                        // true.
                        arePublishServicesEnabled.Add(value, Configuration.IsHeartbeatEnabled || Configuration.IsDataPlatformHeartbeatEnabled);
                        areSubscriberServicesEnabled.Add(value, false);
                        break;

                    case FeedType.RemoteDataStore:
                        arePublishServicesEnabled.Add(value, Configuration.IsRemoteDataStoreEnabled);
                        areSubscriberServicesEnabled.Add(value, false);
                        break;

                    case FeedType.LiveStream:
                        arePublishServicesEnabled.Add(value, Configuration.IsDataWareHouseLiveStreamEnabled);
                        areSubscriberServicesEnabled.Add(value, false);
                        break;

                    case FeedType.DataPlatform:
                        arePublishServicesEnabled.Add(value, Configuration.IsDataPlatformPublisherEnabled);
                        areSubscriberServicesEnabled.Add(value, Configuration.IsDataPlatformSubscriberEnabled);
                        break;

                    // Feed types not listed are switched off both ways but still get keys, so a
                    // lookup by any FeedType finds an entry.
                    default:
                        arePublishServicesEnabled.Add(value, false);
                        areSubscriberServicesEnabled.Add(value, false);
                        break;
                }


                // Every feed type gets the same publish and subscribe lead times from
                // configuration.
                publishTimesBeforeGameStart.Add(value, Configuration.PublishTimeBeforeGameStart);
                subscribeTimesBeforeGameStart.Add(value, Configuration.SubscribeTimeBeforeGameStart);
            }

            return Options.Create(new ConnectionSettings
            {
                PublishTimesBeforeGameStart = publishTimesBeforeGameStart,
                SubscribeTimesBeforeGameStart = subscribeTimesBeforeGameStart,
                ArePublishServicesEnabled = arePublishServicesEnabled,
                AreSubscriberServicesEnabled = areSubscriberServicesEnabled,
            });
        }
    }
}
