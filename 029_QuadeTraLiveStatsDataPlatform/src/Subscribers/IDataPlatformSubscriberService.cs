/*
 * Service-level subscriber events for connection status changes and for subscription progress,
 * which uses the same argument type as the subscriber's own ProgressChanged.
 */
using QuadeTra.LiveStats.DataPlatform.Models.Arguments;

namespace QuadeTra.LiveStats.DataPlatform.Subscribers;

public interface IDataPlatformSubscriberService
{
    event EventHandler<ConnectionStatusEventArgs> SubscriberStatusChanged;
    event EventHandler<SubscriberProgressEventArgs> SubscriberProgressChanged;
}
