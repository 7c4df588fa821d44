/*
 * Specialises the shared game host for the EventDto and EventEnvelopeDto contracts. The
 * constructor forwards every dependency and timing setting unchanged to GameHostBase. The only
 * behaviour added here is how a subscription is narrowed to one fixture.
 */
using System;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.GameServer.ActiveGamesTracking;
using QuadeTra.LiveStats.GameServer.Communication;
using QuadeTra.LiveStats.GameServer.EventPublishing;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Utils.Scheduling;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    /// <summary>
    /// Responsible for Receiving/Sending events from the service bus and sending them to the Game Controller.
    /// </summary>
    public class GameHost :
        GameHostBase<EventDto, EventEnvelopeDto>
    {
        /// <summary>
        /// The last two dependencies default to null. How a missing descriptor provider or interval
        /// factory is handled is decided in GameHostBase.
        /// </summary>
        public GameHost(string instanceName,
            string equipmentGroup,
            IServiceBus serviceBus,
            ISubscriptionConfigurator subscriptionConfigurator,
            IGameControllerFactory gameControllerFactory,
            IEventEnvelopeWrapper<EventDto> eventEnvelopeWrapper,
            IEventStore eventStore,
            TimeSpan gameControllerHeartbeatPulseRate,
            TimeSpan gameControllerHeartbeatValidFor, 
            TimeSpan rebootstrapRequestTimeout,
            IGameDescriptorProvider gameDescriptorProvider = null,
            IIntervalActionFactory intervalActionFactory = null) : 
                base(instanceName, 
                    equipmentGroup, 
                    serviceBus, 
                    subscriptionConfigurator,
                    gameControllerFactory, 
                    eventEnvelopeWrapper, 
                    eventStore, 
                    gameControllerHeartbeatPulseRate,
                    gameControllerHeartbeatValidFor, 
                    rebootstrapRequestTimeout,
                    gameDescriptorProvider, 
                    intervalActionFactory) {}


        /// <summary>
        /// Routes on the envelope's FixtureId property matched against the given fixture id, so the
        /// returned subscription is tied to that one game.
        /// </summary>
        protected override Sub<EventEnvelopeDto> ConfigureEventRouting(Sub<EventEnvelopeDto> sub, string fixtureId)
        {
            return sub.WithRoutingProperty(dto => dto.FixtureId, fixtureId);
        }
    }
}
