/*
 * Void-returning counterpart of the notification-created client callback.
 */
using QuadeTra.LiveStats.Hubs.Notifications.Models;

namespace QuadeTra.LiveStats.Hubs.Notifications.Interfaces;

public interface INotificationHubClientNotifier
{
    void NotifyNotificationCreated(Notification model);
}
