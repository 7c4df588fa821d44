/*
 * Creates a generic connection-pool publisher from a single Ably client config.
 */
using QuadeTra.Ably.ConnectionPool;
using QuadeTra.LiveStats.RemoteData.Ably.Models;

namespace QuadeTra.LiveStats.RemoteData.Ably.Interfaces;

public interface IPublisherFactory<T>
{
    IAblyPublisher<T> Create(AblyClientConfig clientOptions);
}
