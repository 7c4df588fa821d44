/*
 * Serializable origin of a notification: system, application or game.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Notifications.Models;

[DataContract]
public enum NotificationSource
{
    [EnumMember]
    System,

    [EnumMember]
    Application,

    [EnumMember]
    Game
}
