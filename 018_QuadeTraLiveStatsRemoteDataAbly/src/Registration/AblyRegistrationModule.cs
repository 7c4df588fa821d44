using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.RemoteData.Ably.Factories;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;

namespace QuadeTra.LiveStats.RemoteData.Ably.Registration;

/// <summary>
/// Registers what the Ably publishers and heartbeats share: the connection observer, the token
/// keepers and the publisher factories. The token provider and the clock come from the program.
/// </summary>
[ExcludeFromCodeCoverage]
public sealed class AblyRegistrationModule : Module
{
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<AblyConnectionObserver>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<TokenKeeperFactory>().AsImplementedInterfaces().SingleInstance();
        builder.RegisterGeneric(typeof(RoundRobinPublisherFactory<>)).As(typeof(IPublisherFactory<>)).SingleInstance();
        // AblyPublisher.Factory is served by Autofac from this registration.
        builder.RegisterType<AblyPublisher>().AsSelf();
        builder.RegisterType<AblyPublisherFactory>().AsImplementedInterfaces().SingleInstance();

        base.Load(builder);
    }
}
