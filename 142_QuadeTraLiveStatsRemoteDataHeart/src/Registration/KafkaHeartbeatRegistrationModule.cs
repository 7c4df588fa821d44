/*
 * Autofac module for the Kafka transport. It registers HeartbeatService and
 * KafkaHeartbeatProducerFactory as single instances under all their interfaces, and hands the
 * factory the supplied config wrapped in IOptions. HeartbeatService also needs an
 * IHeartbeatPublishStateService, which must come from another registration.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Kafka;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Services;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Registration;

[ExcludeFromCodeCoverage]
public class KafkaHeartbeatRegistrationModule : Module
{
    private readonly IOptions<KafkaHeartbeatConfig> _kafkaHeartbeatOptions;

    public KafkaHeartbeatRegistrationModule(KafkaHeartbeatConfig kafkaHeartbeatConfig)
    {
        _kafkaHeartbeatOptions = Options.Create(kafkaHeartbeatConfig);
    }

    protected override void Load(ContainerBuilder builder)
    {
        // If the Ably module is loaded as well, HeartbeatService is registered twice, and Autofac
        // resolves the last registration.
        builder
            .RegisterType<HeartbeatService>()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder
            .RegisterType<KafkaHeartbeatProducerFactory>()
            .WithParameter(new TypedParameter(typeof(IOptions<KafkaHeartbeatConfig>), _kafkaHeartbeatOptions))
            .AsImplementedInterfaces()
            .SingleInstance();

        base.Load(builder);
    }
}
