using QuadeTra.LiveStats.InVenueFeed.Clients;

namespace QuadeTra.LiveStats.InVenueFeed.Clients.Behaviours
{
    /// <summary>
    /// A behaviour interface used to extend the <see cref="IInVenueFeedClient"/> by hooking into events raised
    /// by the client.
    /// </summary>
    public interface IInVenueFeedClientBehaviour
    {
        /// <summary>
        /// Called once per client so the behaviour can subscribe to its events and keep a reference
        /// to it.
        /// </summary>
        void RegisterBehaviourHandlers(IInVenueFeedClient client);
    }
}
