/*
 * Contract for sending one fixture's batch of events outward.
 */
using QuadeTra.LiveStats.DataContracts.Events;


namespace QuadeTra.LiveStats.GameServer.EventPublishing
{
    public interface IEventPublisher
    {
        void Publish(string fixtureId, Event[] events);
    }
}
