/*
 * Client callback that receives a newly created notification.
 */
using QuadeTra.LiveStats.Hubs.Notifications.Models;

namespace QuadeTra.LiveStats.Hubs.Notifications.Interfaces;

public interface INotificationHubClient
{
    Task OnNotificationCreated(Notification model);
}
