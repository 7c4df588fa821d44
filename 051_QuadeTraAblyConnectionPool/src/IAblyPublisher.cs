/*
 * Publishing contract for typed messages, disposed with the publisher's lifetime.
 */
using System;
using System.Threading.Tasks;
using IO.Ably;
using IO.Ably.Rest;

namespace QuadeTra.Ably.ConnectionPool
{
    public interface IAblyPublisher<T> : IDisposable
    {
        Task PublishAsync(Message<T> message);
    }
}
