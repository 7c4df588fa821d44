/*
 * Disposable publisher that sends one data string for a fixture, sport and source, returning the
 * publish result; correlationId is optional.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.Ably.ConnectionPool;

namespace QuadeTra.LiveStats.RemoteData.Ably.Interfaces;

public interface IAblyPublisher : IDisposable
{
    Task<MessagePublishFinished> Publish(
        string fixtureId,
        string sportId,
        string source,
        string data,
        CancellationToken cancellationToken,
        string messageId,
        string? correlationId = null);
}
