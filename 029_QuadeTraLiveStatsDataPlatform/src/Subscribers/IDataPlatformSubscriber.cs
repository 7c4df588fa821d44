/*
 * Subscriber contract: it subscribes with a SubscriberContext and cancellation token, reports
 * progress through ProgressChanged, exposes its connection state, and is disposed asynchronously.
 */
using QuadeTra.LiveStats.DataPlatform.Models;
using QuadeTra.LiveStats.DataPlatform.Models.Arguments;

namespace QuadeTra.LiveStats.DataPlatform.Subscribers;

public interface IDataPlatformSubscriber : IAsyncDisposable
{
    event EventHandler<SubscriberProgressEventArgs> ProgressChanged;

    Task SubscribeAsync(SubscriberContext context, CancellationToken cancellationToken);
    Task<bool> IsConnectedAsync();
}
