/*
 * Extends the untyped subscriber contract with a Bootstrapping event carrying typed replayed
 * events and a typed per-event handler registration.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Aggregation
{
    public interface IEventStreamSubscriber<TEvent> : IEventStreamSubscriber
    {
        event BootstrappingEventHandler<TEvent> Bootstrapping;

        void SubscribeToIndividualEvents(Action<TEvent> handler);
    }

    public delegate void BootstrappingEventHandler<TEvent>(BootstrappingEventArgs<TEvent> args);
}
