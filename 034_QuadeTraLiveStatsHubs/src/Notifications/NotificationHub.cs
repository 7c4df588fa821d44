using QuadeTra.LiveStats.Hubs.Notifications.Interfaces;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Hubs.Notifications;

/// <summary>
/// Defines configuration for notifications.
/// </summary>
public sealed class NotificationHub : Hub<INotificationHubClient>
{
}
