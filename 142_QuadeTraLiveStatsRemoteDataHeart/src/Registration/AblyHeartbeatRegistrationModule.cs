/*
 * Autofac module for the Ably transport. It registers HeartbeatService and
 * AblyHeartbeatProducerFactory as single instances under all their implemented interfaces. The
 * supplied Ably heartbeat config is wrapped in IOptions and handed to the factory directly.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Ably;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Services;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Registration;

[ExcludeFromCodeCoverage]
public class AblyHeartbeatRegistrationModule : Module
{
    private readonly IOptions<AblyHeartbeatConfig> _ablyHeartbeatConfig;

    public AblyHeartbeatRegistrationModule(AblyHeartbeatConfig ablyHeartbeatConfig)
    {
        _ablyHeartbeatConfig = Options.Create(ablyHeartbeatConfig);
    }

    protected override void Load(ContainerBuilder builder)
    {
        builder
            .RegisterType<HeartbeatService>()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder
            .RegisterType<AblyHeartbeatProducerFactory>()
            .WithParameter(new TypedParameter(typeof(IOptions<AblyHeartbeatConfig>), _ablyHeartbeatConfig))
            .AsImplementedInterfaces()
            .SingleInstance();

        base.Load(builder);
    }
}
