/*
 * Publish status and connection events, inherited by the sending service, its manager and the
 * remote fixture service.
 */
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;

namespace QuadeTra.LiveStats.RemoteStorage.Services;

public interface INotifyPublishStatusChanged
{
    event EventHandler<PublishStatusChangedEventArgs> PublishStatusChanged;

    event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;
}
