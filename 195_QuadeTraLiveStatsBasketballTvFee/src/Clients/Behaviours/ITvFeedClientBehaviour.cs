/*
 * Contract for a pluggable behaviour that is handed a basketball feed client so it can attach its
 * own handlers to it.
 */
using QuadeTra.LiveStats.Basketball.TvFeed.Clients;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Clients.Behaviours
{
    public interface ITvFeedClientBehaviour
    {
        void RegisterBehaviourHandlers(ITvFeedClient client);
    }
}
