/*
 * Contract for attaching handlers to a service bus under a named subscription. Handlers can take
 * game commands, optionally limited to one fixture, or translated infrastructure commands, or any
 * DTO type with an optional hook that adjusts the subscription before it is registered.
 * Unsubscribe removes a subscription by the same name.
 */
using System;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.Messaging.ServiceBus;


namespace QuadeTra.LiveStats.GameServer.Communication
{
    public interface ISubscriptionConfigurator
    {
        void Subscribe(string subscriptionId, IServiceBus serviceBus, Action<Command, IMessageDeliveryContext> handleCommand, string fixtureId = null);
        void Subscribe(string subscriptionId, IServiceBus serviceBus, Action<InfrastructureCommand, IMessageDeliveryContext> handleCommand);
        void Subscribe<TDto>(string subscriptionId, IServiceBus serviceBus, Action<TDto, IMessageDeliveryContext> handle);
        void Subscribe<TDto>(string subscriptionId, IServiceBus serviceBus, Action<TDto, IMessageDeliveryContext> handle,
            Func<Sub<TDto>, Sub<TDto>> configurator);
        void Unsubscribe(string instanceName, IServiceBus serviceBus);
    }
}
