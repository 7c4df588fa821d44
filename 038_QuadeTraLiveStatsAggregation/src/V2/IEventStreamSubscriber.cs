/*
 * Second subscriber contract with the same bootstrapping events and the same Bootstrap, Start and
 * Stop calls. It adds a LastEventBootstrapFinished event, and subscriptions to individual events
 * take a priority.
 */
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Aggregation.V2
{
    public interface IEventStreamSubscriber
    {
        event BootstrappingStatusEventHandler BootstrappingStarted;
        event BootstrappingStatusEventHandler BootstrappingFinished;
        event BootstrappingCompleteEventHandler BootstrappingComplete;
        event BootstrappingEventHandler Bootstrapping;
        event LastEventBootstrapFinishedEventHandler LastEventBootstrapFinished;
        void Bootstrap(string fixtureId);
        void Start();
        void Start(string fixtureId);
        void Stop();
        void SubscribeToIndividualEvents(Action<Event> handler, int priority);
    }
}
