using QuadeTra.LiveStats.Hubs.Notifications.Interfaces;
using QuadeTra.LiveStats.Hubs.Notifications.Models;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Hubs.Notifications;

/// <summary>
/// Broadcast configuration updates to clients.
/// </summary>
public sealed class NotificationHubBroadcaster : HubBroadcaster<NotificationHub, INotificationHubClient>, INotificationHubClientNotifier
{
    public NotificationHubBroadcaster(IHubContext<NotificationHub, INotificationHubClient> context) : base(context)
    {
    }

    /// <summary>
    /// Notifies about creation of notification.
    /// </summary>
    /// <param name="model">A model that contains notification details.</param>
    public void NotifyNotificationCreated(Notification model)
    {
        // The call goes to the base broadcaster, which is given the hub context for
        // NotificationHub, so the message reaches that hub's clients and not any other hub's.
        CallOnClients(c => c.OnNotificationCreated(model));
    }
}
