/*
 * Registers with Autofac each type from the given assemblies that is assignable to
 * PublishStateAggregatorBase, as itself and its interfaces, with one shared instance per type.
 * Each such type receives an IOptions<PublishSettings> built from the environment configuration
 * when the module loads. For every PublishType value, the settings hold an enabled flag from a
 * matching configuration switch and the same lead time before game start.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Publish;
using QuadeTra.LiveStats.Publish.Models;
using QuadeTra.LiveStats.Publish.Settings;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DesktopBase.Modules;

[ExcludeFromCodeCoverage]
public sealed class PublishRegistrationModule : AssemblyModule
{
    public PublishRegistrationModule(ILiveStatsEnvironment environment, Assembly[] assemblies) 
        : base(environment, assemblies)
    {
    }

    protected override void Load(ContainerBuilder builder)
    {
        builder
            .RegisterAssemblyTypes(Assemblies)
            .Where(t => typeof(PublishStateAggregatorBase).IsAssignableFrom(t))
            .AsSelf()
            .AsImplementedInterfaces()
            .WithParameter(new TypedParameter(typeof(IOptions<PublishSettings>), CreatePublishConfig()))
            .SingleInstance();

        base.Load(builder);
    }

    private IOptions<PublishSettings> CreatePublishConfig()
    {
        // Looping over all enum values gives both dictionaries an entry for each PublishType, so a
        // lookup by any value finds a key.
        var publishTypes = Enum.GetValues(typeof(PublishType)).Cast<PublishType>().ToArray();
        var publishTimesBeforeGameStart = new Dictionary<PublishType, TimeSpan>();
        var arePublishServicesEnabled = new Dictionary<PublishType, bool>();
        foreach (var publishType in publishTypes)
        {
            switch(publishType)
            {
                case PublishType.RemoteDataPublisher:
                    arePublishServicesEnabled.Add(publishType, Configuration.IsPublisherEnabled);
                    break;
                case PublishType.Heartbeat:
                    arePublishServicesEnabled.Add(publishType, Configuration.IsHeartbeatEnabled);
                    break;
                case PublishType.RemoteDataStore:
                    arePublishServicesEnabled.Add(publishType, Configuration.IsRemoteDataStoreEnabled);
                    break;
                case PublishType.LiveStream:
                    arePublishServicesEnabled.Add(publishType, Configuration.IsDataWareHouseLiveStreamEnabled);
                    break;
                // Enum values without their own switch are registered as disabled.
                default:
                    arePublishServicesEnabled.Add(publishType, false);
                    break;
            }
            // Every publish type gets the single configured lead time; none has its own.
            publishTimesBeforeGameStart.Add(publishType, Configuration.PublishTimeBeforeGameStart);
        }
        return Options.Create(new PublishSettings
        {
            PublishTimesBeforeGameStart = publishTimesBeforeGameStart,
            ArePublishServicesEnabled = arePublishServicesEnabled
        });
    }
}
