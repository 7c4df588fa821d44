/*
 * Autofac module that wires the Kafka services by wrapping the given KafkaConfig once in IOptions
 * and handing it to both factories. KafkaAdmin and KafkaProducer are registered under their
 * interfaces, and all four types are single instances. Because the admin and the producer each
 * call their factory in the constructor, a container builds one admin client and one producer for
 * its lifetime.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.RemoteData.Kafka.Models;
using QuadeTra.LiveStats.RemoteData.Kafka.Services;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Kafka.Registration;

[ExcludeFromCodeCoverage]
public class KafkaRegistrationModule : Module
{
    private readonly IOptions<KafkaConfig> _kafkaConfig;

    public KafkaRegistrationModule(KafkaConfig kafkaConfig)
    {
        _kafkaConfig = Options.Create(kafkaConfig);
    }
    
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<KafkaProducerFactory>()
            .AsImplementedInterfaces()
            .WithParameter(new TypedParameter(typeof(IOptions<KafkaConfig>), _kafkaConfig))
            .SingleInstance();
        
        builder.RegisterType<KafkaAdminClientFactory>()
            .AsImplementedInterfaces()
            .WithParameter(new TypedParameter(typeof(IOptions<KafkaConfig>), _kafkaConfig))
            .SingleInstance();
        
        builder.RegisterType<KafkaAdmin>()
            .AsImplementedInterfaces()
            .SingleInstance();
        
        builder.RegisterType<KafkaProducer>()
            .AsImplementedInterfaces()
            .SingleInstance();

        base.Load(builder);
    }
}
