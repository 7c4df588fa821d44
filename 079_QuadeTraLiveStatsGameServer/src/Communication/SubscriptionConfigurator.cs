/*
 * Registers service-bus subscriptions for one game server instance. Each public method turns an
 * instance id into a subscription name through GetSubscriptionName, wraps the caller's handler in
 * a Sub and subscribes it with one shared set of options. Unsubscribe must get the same id to
 * reach the same name. Game commands arrive wrapped in CommandEnvelopeDto. Infrastructure commands
 * arrive in InfrastructureCommandEnvelopeDto and are translated into model commands before the
 * handler runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.Translators;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Utils;
using QuadeTra.LiveStats.Utils.Extensions;


namespace QuadeTra.LiveStats.GameServer.Communication
{
    public sealed class SubscriptionConfigurator : SubscriptionConfiguratorBase
    {
        /// <summary>
        /// Concrete configurator wired to the standard DTO-to-command translator.
        /// </summary>
        public SubscriptionConfigurator() : base(new InfrastructureCommandTranslator())
        {
        }
    }

    public abstract class SubscriptionConfiguratorBase : ISubscriptionConfigurator
    {
        private readonly IInfrastructureCommandTranslator _infrastructureTranslator;

        protected SubscriptionConfiguratorBase(IInfrastructureCommandTranslator infrastructureTranslator)
        {
            _infrastructureTranslator = infrastructureTranslator;
        }

        public void Subscribe(string subscriptionId, IServiceBus serviceBus, Action<Command, IMessageDeliveryContext> handleCommand, string fixtureId)
        {
            string subscriptionName = GetSubscriptionName(subscriptionId);
            IEnumerable<Sub> subscriptions = CreateSubscriptions(handleCommand, fixtureId);
            // Every Sub that CreateSubscriptions yields is registered in one SubscribeMulti call
            // under a single name, so a derived class can add subscriptions without changing this
            // method.
            serviceBus.SubscribeMulti(subscriptionName, GetSubscriptionOptions(), subscriptions.ToArray());
        }

        public void Subscribe(string subscriptionId, IServiceBus serviceBus, Action<InfrastructureCommand, IMessageDeliveryContext> handleCommand)
        {
            string subscriptionName = GetSubscriptionName(subscriptionId);
            Sub<InfrastructureCommandEnvelopeDto> sub = Sub.Create<InfrastructureCommandEnvelopeDto>((msg, details) =>
            {
                // Translation runs inside the message callback, so an unsupported DTO throws
                // TranslationException there and handleCommand is not called.
                InfrastructureCommand command = _infrastructureTranslator.ToModel(msg.Command);
                handleCommand(command, details);
            });
            serviceBus.Subscribe(subscriptionName, sub, GetSubscriptionOptions());
        }

        public void Subscribe<TDto>(string subscriptionId, IServiceBus serviceBus, Action<TDto, IMessageDeliveryContext> handle)
        {
            string subscriptionName = GetSubscriptionName(subscriptionId);
            Sub<TDto> subscription = Sub.Create(handle);
            serviceBus.Subscribe(subscriptionName, subscription, GetSubscriptionOptions());
        }

        public void Subscribe<TDto>(string subscriptionId, IServiceBus serviceBus, Action<TDto, IMessageDeliveryContext> handle, Func<Sub<TDto>, Sub<TDto>> configurator)
        {
            string subscriptionName = GetSubscriptionName(subscriptionId);
            Sub<TDto> subscription = Sub.Create(handle);
            // A null configurator leaves the subscription as created, the same as the
            // three-argument overload.
            if (configurator != null)
            {
                subscription = configurator(subscription);
            }
            serviceBus.Subscribe(subscriptionName, subscription, GetSubscriptionOptions()); 
        }

        public void Unsubscribe(string instanceName, IServiceBus serviceBus)
        {
            string subscriptionName = GetSubscriptionName(instanceName);
            serviceBus.Unsubscribe(subscriptionName);
        }

        /// <summary>
        /// Virtual so that derived configurators can yield other or extra subscriptions; this base
        /// yields exactly one.
        /// </summary>
        protected virtual IEnumerable<Sub> CreateSubscriptions(Action<Command, IMessageDeliveryContext> handleCommand,
                                                               string fixtureId)
        {
            var sub = Sub.Create<CommandEnvelopeDto>((dto, details) =>
            {
                handleCommand(dto.Command, details);
            });
            // Without a fixture id the subscription takes command envelopes for every fixture.
            // With one, a routing property on the envelope's FixtureId is bound to that value, for
            // example "F1".
            if (fixtureId != null)
            {
                sub = sub.WithRoutingProperty(dto => dto.FixtureId, fixtureId);
            }
            yield return sub;
        }

        protected virtual string GetSubscriptionName(string instanceName)
        {
            // Example: instance "A" maps to "StatsProcessor:A". Overriding this changes the names
            // for subscribing and unsubscribing alike, so the two stay paired.
            return "StatsProcessor:" + instanceName;
        }

        private static ServiceBusSubscriptionOptions GetSubscriptionOptions()
        {
            // Options are rebuilt on each call. The queue may be deleted and recreated at start
            // and is deleted on unsubscribe. Messages expire after 30 seconds, and the queue
            // expiry is one minute.
            TimeSpan messageExpiry = 30.Seconds();
            TimeSpan queueExpiry = 1.Minutes();
            return ServiceBusSubscriptionOptions.Default
                .WithCanDeleteAndRecreateQueueOnStart(true)
                .WithMessageExpiry(messageExpiry)
                .WithQueueExpiry(queueExpiry)
                .WithDeleteQueueOnUnsubscribe(true);
        }
    }
}
