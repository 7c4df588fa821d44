/*
 * Autofac module that wires the Kafka publishing path. It registers one KafkaEventProducer built
 * from the module's config, plus the same singleton publish service manager and factory that the
 * Ably module registers.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.RemoteData.Kafka.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Kafka;
using QuadeTra.LiveStats.RemoteData.Publisher.Services;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Registration;

[ExcludeFromCodeCoverage]
public class KafkaPublisherRegistrationModule : Module
{
    private readonly IOptions<KafkaEventConfig> _kafkaTopicConfig;

    public KafkaPublisherRegistrationModule(KafkaEventConfig eventConfig)
    {
        _kafkaTopicConfig = Options.Create(eventConfig);
    }

    protected override void Load(ContainerBuilder builder)
    {
        builder.Register(CreateKafkaEventProducer).AsImplementedInterfaces().SingleInstance();

        builder.RegisterType<RemoteDataPublishServiceManager>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<RemoteDataPublishServiceFactory>().AsImplementedInterfaces().SingleInstance();

        base.Load(builder);
    }

    /// <summary>
    /// Builds the producer from the config captured when the module was constructed. The Kafka
    /// producer, admin client and logger are resolved from the container each time Autofac calls
    /// this, and SingleInstance means that happens once.
    /// </summary>
    private KafkaEventProducer CreateKafkaEventProducer(IComponentContext context)
    {
        return new KafkaEventProducer(_kafkaTopicConfig.Value, context.Resolve<IKafkaProducer>(), context.Resolve<IKafkaAdmin>(),
            context.Resolve<ILogger<KafkaEventProducer>>());
    }
}
