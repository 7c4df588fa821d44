/*
 * Declares the contract for a subscriber that bootstraps and streams events for a fixture. It
 * covers the bootstrapping lifecycle events, Bootstrap, Start and Stop, and a way to receive each
 * Event through a handler.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Messaging;
using System;


namespace QuadeTra.LiveStats.Aggregation
{
    public interface IEventStreamSubscriber
    {
        event BootstrappingStatusEventHandler BootstrappingStarted;
        event BootstrappingStatusEventHandler BootstrappingFinished;
        event BootstrappingCompleteEventHandler BootstrappingComplete;
        void Bootstrap(string fixtureId);
        void Start();
        void Start(string fixtureId);
        void Stop();
        event BootstrappingEventHandler Bootstrapping;
        void SubscribeToIndividualEvents(Action<Event> handler);

    }
}
