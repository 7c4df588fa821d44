/*
 * Autofac module that wires the Ably publishing path. The producer factory receives the Ably
 * config wrapped as IOptions. The publish service manager and factory are registered as singletons
 * under all their interfaces.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.RemoteData.Ably;
using QuadeTra.LiveStats.RemoteData.Publisher.Services;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Registration;

[ExcludeFromCodeCoverage]
public sealed class AblyPublisherRegistrationModule : Module
{
    private readonly IOptions<AblyConfig> _ablyConfig;

    public AblyPublisherRegistrationModule(AblyConfig eventConfig)
    {
        _ablyConfig = Options.Create(eventConfig);
    }

    protected override void Load(ContainerBuilder builder)
    {
        // Only the producer factory receives the config, passed as a typed parameter that matches
        // its IOptions<AblyConfig> dependency.
        builder.RegisterType<RemoteDataProducerFactory>()
            .WithParameter(new TypedParameter(typeof(IOptions<AblyConfig>), _ablyConfig))
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<RemoteDataPublishServiceManager>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<RemoteDataPublishServiceFactory>().AsImplementedInterfaces().SingleInstance();

        base.Load(builder);
    }
}
