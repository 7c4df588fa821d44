/*
 * A behaviour attaches its own handlers to a given feed client.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Clients.Behaviours {
    public interface ITvFeedClientBehaviour
    {
        void RegisterBehaviourHandlers(ITvFeedClient client);
    }
}
