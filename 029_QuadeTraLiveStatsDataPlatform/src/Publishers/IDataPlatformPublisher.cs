/*
 * Publisher contract: it is initialized for a fixture, sends StandardizedMessage items
 * asynchronously with cancellation, reports its connection, and is disposed asynchronously.
 */
using QuadeTra.LiveStats.DataPlatform.Models;

namespace QuadeTra.LiveStats.DataPlatform.Publishers;

public interface IDataPlatformPublisher : IAsyncDisposable
{
    Task InitializeAsync(string fixtureId, CancellationToken cancellationToken);
    Task PublishAsync(StandardizedMessage message, CancellationToken cancellationToken);
    Task<bool> IsConnectedAsync();
}
